using UnityEngine;

public class addHealth : MonoBehaviour {
	
	public AudioClip deathSound;

	void OnTriggerEnter(Collider other)
	{
		// At full health the pickup stays in the level and plays no sound, so it can be collected
		// later.
		if(other.name == "Player" && other.GetComponent<health>().currentHealth < other.GetComponent<health>().maxHealth)
		{
			other.GetComponent<health>().currentHealth++;
			AudioSource.PlayClipAtPoint(deathSound, transform.position);
			Destroy(gameObject);
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
