using UnityEngine;

/// <summary>
/// Gives the touching player one armour point, with no upper limit.
/// </summary>
public class addArmor : MonoBehaviour {
	
	public AudioClip deathSound;
	

	void OnTriggerEnter(Collider other)
	{
		if(other.name == "Player")
		{
			// The object named "Player" must carry a health component, or this throws before the
			// pickup is destroyed.
			other.GetComponent<health>().armor++;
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
