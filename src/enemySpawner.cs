using UnityEngine;

public class enemySpawner : MonoBehaviour {

	public GameObject character;
	GameObject spawnedCharacter;
	Transform player;
	Transform myTransform;
	bool spawned;
	int spawnDist;
	int despawnDist;
	float timer;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").transform;
		myTransform = transform;
		// Integer ranges with exclusive max: spawn at 32 to 47 units, despawn at 72 to 87 units.
		spawnDist = Random.Range(32, 48);
		despawnDist = Random.Range(72, 88);
	}
	
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;

		if (timer < 0) {
			float distance = Vector3.Distance(myTransform.position, player.position);

			if (!spawned && distance < spawnDist) {
				// Only the first visit makes the copy; one that has died is not replaced.
				if ((object)spawnedCharacter == null) {
					spawnedCharacter = Instantiate(character, myTransform.position, myTransform.rotation) as GameObject;
				}
				if (spawnedCharacter) {
					spawnedCharacter.SetActive(true);
				}
				spawned = true;
			} else if (spawned && distance > despawnDist) {
				if (spawnedCharacter) {
					spawnedCharacter.SetActive(false);
				}
				spawned = false;
			}

			timer = 0.5f;
		}
	}
}
