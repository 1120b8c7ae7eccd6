using UnityEngine;

/// <summary>
/// Only plays a sound and removes itself on touch; nothing is added to the player.
/// </summary>
public class addAmmo : MonoBehaviour {
	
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
