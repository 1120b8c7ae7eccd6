/*
 * Drives an enemy that wanders on the ground and periodically checks for a clear line to the
 * player. On seeing it, the enemy turns to face the player and spawns arrow objects as its
 * children. Wandering keeps going during the attack, since SimpleMove always uses randomDir. The
 * attack ends inside spawnFireballs, which resets the flags and timers that restart the sighting
 * checks.
 */
using UnityEngine;

public class jimAi : MonoBehaviour 
{
	
	Transform playerTransform;
	
	CharacterController controller;
	
	public float speed = 4;
	
	Transform myTransform;
	
	health myHealth;
	
	RaycastHit hitInfo;
	
	float checkPlayer = 2.5f;
	
	float changeDirection;
	
	Vector3 randomDir;
	
	public GameObject deadBody;
	
	public roomData daddy;
	
	bool spawningFireballs;
	
	int numArrows = 1;
	float wait = 0.75f;
	
	public GameObject arrow;
	
	// Use this for initialization
	void Start ()
	{
		playerTransform = GameObject.Find("Player").transform;
		
		controller = GetComponent<CharacterController>();
		
		myTransform = transform;
		
		myHealth = GetComponent<health>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(myHealth.currentHealth > 0)
		{
			Vector3 playerDirection = playerTransform.position - myTransform.position;
			
			checkPlayer -= Time.deltaTime;
			changeDirection -= Time.deltaTime;
			
			if(checkPlayer < 0)
			{
				checkPlayer = 1;
				
				// Raycast up to 64 units. A hit tagged Player starts the attack and delays the
				// next check to 10 seconds.
				Physics.Raycast(myTransform.position, playerDirection, out hitInfo, 64);
				
				if(hitInfo.collider)
				{
					if(hitInfo.collider.gameObject.tag == "Player")
					{
						spawningFireballs = true;
						checkPlayer = 10;
					}
				}
			}
			
			if(spawningFireballs)
			{
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(new Vector3(playerDirection.x, 0, playerDirection.z)), Time.deltaTime * 15);
				
				spawnFireballs();
			}
			else
			{
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(randomDir), Time.deltaTime * 15);
			}
			
			if(changeDirection < 0)
			{
				randomDir = new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-1.0f, 1.0f)).normalized;
				
				changeDirection = Random.Range(0.5f, 1.5f);
			}
			
			Ray ray = new Ray(myTransform.position + myTransform.forward, myTransform.forward);
			
			// An obstacle within one unit ahead picks a new direction next frame.
			if(Physics.Raycast(ray, 1))
			{
				changeDirection = 0;
			}
			
			controller.SimpleMove(randomDir * speed);
		}
		else
		{
			Instantiate(deadBody, myTransform.position, myTransform.rotation);
			
			daddy.enemies--;
			
			Destroy(gameObject);
		}
	}
	
	void spawnFireballs()
	{
		wait -= Time.deltaTime;
		
		// Trace with numArrows 1: after 0.75 s, case 1 spawns an arrow, resets wait to 0.75 and
		// numArrows drops to 0. Once wait goes negative again, each frame decrements numArrows
		// with no spawn until wait falls below -1, about 1.75 s after the arrow, and then the
		// attack ends.
		if(wait < 0)
		{	
			switch(numArrows)
			{
				case 3:
				GameObject temp = Instantiate(arrow) as GameObject;
				temp.transform.parent = myTransform;
				temp.transform.localPosition = new Vector3(-0.7f, 0.75f, 0.25f);
				wait = 0.75f;
				break;
				
				case 2:
				temp = Instantiate(arrow) as GameObject;
				temp.transform.parent = myTransform;
				temp.transform.localPosition = new Vector3(0.3f, 1.5f, 0.25f);
				wait = 0.75f;
				break;
				
				case 1:
				temp = Instantiate(arrow) as GameObject;
				temp.transform.parent = myTransform;
				temp.transform.localPosition = new Vector3(0.3f, 0, 1.0f);
				wait = 0.75f;
				break;
			}
			
			numArrows--;
			
			if(numArrows <= 0 && wait < -1)
			{
				spawningFireballs = false;
				numArrows = 1;
				checkPlayer = 1;
				changeDirection = 0;
			}
		}
	}
}
