using UnityEngine;

/// <summary>
/// Gives the touching player one bomb, with no cap.
/// </summary>
public class addBomb : MonoBehaviour {
	
	public AudioClip deathSound;


	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Player")
		{
			other.GetComponent<controls>().bombs++;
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
