/*
 * Drives an enemy that stays in place and keeps playing one of two attack clips at random. It
 * fires from its eyeholes while the clip is past half a second and turns to face the player.
 * SimpleMove with a zero vector still lets it fall under gravity.
 */
using UnityEngine;

public class khanAI : MonoBehaviour 
{
	health myHealth;
	
	CharacterController controller;
	
	float fireRate;
	
	public GameObject bullet;
	
	public GameObject homer;
	
	public Transform[] eyeholes;
	
	int currentEye;
	
	Transform playerTransform;
	Transform myTransform;
	
	Animation anm;
	
	public GameObject deadBody;
	
	public roomData daddy;
	
	// Use this for initialization
	void Start () 
	{
		myHealth = GetComponent<health>();
		
		playerTransform = GameObject.Find("Player").transform;
		
		myTransform = transform;
		
		anm = myTransform.FindChild("Kahn_attack_02").animation;
		
		controller = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(myHealth.currentHealth > 0)
		{
			if(!anm.isPlaying)
			{
				int rand = Random.Range(0, 2);
				
				if(rand == 0)
				{
					anm.Play("Kahn_attack_02");
				}
				else
				{
					anm.Play("Kahn_attack");
				}
			}
			
			fireRate -= Time.deltaTime;
			
			// Firing needs a clip time past 0.5 s and a 0.12 s cooldown. Kahn_attack_02 releases
			// homer objects sent along the eye's right axis at speed 5, and the other clip aims
			// bullets at the player at 30.
			if(anm["Kahn_attack"].time > 0.5f || anm["Kahn_attack_02"].time > 0.5f)
			{
				if(fireRate < 0)
				{
					if(anm.IsPlaying("Kahn_attack_02"))
					{
						GameObject temp = Instantiate(homer, eyeholes[currentEye].position, Quaternion.identity) as GameObject;
						temp.rigidbody.velocity = eyeholes[currentEye].right.normalized * 5;
					}
					else
					{
						GameObject temp = Instantiate(bullet, eyeholes[currentEye].position, Quaternion.identity) as GameObject;
						temp.rigidbody.velocity = (playerTransform.position - eyeholes[currentEye].position).normalized * 30;
					}
				
					// Alternates between eyeholes 0 and 1, so only the first two entries are used.
					currentEye++;
				
					if(currentEye > 1)
					{
						currentEye = 0;
					}
				
					fireRate = 0.12f;
				}
			}
			
			Vector3 meToPlayer = playerTransform.position - myTransform.position;
			
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(new Vector3(meToPlayer.x, 0, meToPlayer.z)), Time.deltaTime * 15);
			
			controller.SimpleMove(Vector3.zero);
		}
		else
		{
			Instantiate(deadBody, myTransform.position, myTransform.rotation);
			
			daddy.enemies--;
			
			Destroy(gameObject);
		}
	}
}
