using UnityEngine;

/// <summary>
/// Only plays a sound and removes itself; no key count is recorded.
/// </summary>
public class addKey : MonoBehaviour {

	public AudioClip deathSound;

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Player")
		{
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
