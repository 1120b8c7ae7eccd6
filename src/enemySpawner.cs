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
	}
}
