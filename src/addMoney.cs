using UnityEngine;

/// <summary>
/// Adds one to the player's money on touch.
/// </summary>
public class addMoney : MonoBehaviour {
	
	public AudioClip deathSound;


	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Player")
		{
			// Requires a controls component on "Player"; a missing one throws before Destroy runs.
			other.GetComponent<controls>().money++;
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
