using UnityEngine;

public class painfulGround : MonoBehaviour {

	public float damageFrequency;
	public float timer;

	void OnTriggerStay(Collider other)
	{	

		// Deals 1 damage each damageFrequency seconds while the player stays inside.
		if(other.gameObject.tag == "Player")
		{

		Debug.Log("PALYER!");

			if(timer < 0)
			{
				other.GetComponent<healthMessenger>().takeDamage(1, false);
				timer = damageFrequency;
			}
			
		}
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	// Counts down on and off the trigger, so the player is hit at once on return.
	timer -= Time.deltaTime;
	}
}
