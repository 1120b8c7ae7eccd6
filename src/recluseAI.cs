/*
 * Drives a spider enemy in two modes chosen by champion. The normal one re-rolls its heading every
 * 0.5 seconds as random jitter plus a pull toward the player. The champion charges at 1.5 times
 * speed and, whenever nextVenom runs out, nearly stops to fire four venom shots. Both bite for 1
 * damage at most once per second within 3 units, and both move through controller.Move with their
 * own gravity.
 */
using UnityEngine;

public class recluseAi : MonoBehaviour 
{
	Transform myTransform;
	
	CharacterController controller;
	
	Transform player;
	
	health myHealth;
	
	Animation legs;
	
	public bool champion;
	
	float gravity = -10.0f;
	
	float speed = 5;
	
	Vector3 moveDirection;
	
	public Transform fangs;
	
	public GameObject deadBody;
	
	public roomData daddy;
	
	public GameObject venomShot;
	
	public float nextVenom;
	public float venomFire;
	public int numShots = 4;
	
	float changeDir;
	
	Vector3 randomDir;
	
	float damagePlayer;
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		
		controller = GetComponent<CharacterController>();
		
		player = GameObject.Find("Player").transform;
		
		myHealth = GetComponent<health>();
		
		moveDirection = myTransform.forward * 10;
		
		if(champion)
		{
			legs = myTransform.FindChild("Acht").animation;
			
			legs["Acht"].speed = 2;
		}
		else
		{
			legs = myTransform.FindChild("The_Recluse").animation;
			
			legs["the_recluse"].speed = 5;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(myHealth.currentHealth > 0)
		{
			Vector3 meToPlayer = player.position - myTransform.position;
			
			damagePlayer -= Time.deltaTime;
			
			if(damagePlayer < 0 && meToPlayer.magnitude < 3)
			{
				player.gameObject.GetComponent<healthMessenger>().takeDamage(1, false);
				
				damagePlayer = 1;
			}
			
			changeDir -= Time.deltaTime;
			
			if(changeDir < 0 && !champion)
			{
				randomDir = new Vector3(Random.Range(-speed, speed), Random.Range(-speed, speed), Random.Range(-speed, speed));
				
				// With speed 5, each jitter axis is -5 to 5 and the pull adds 5 toward the player.
				moveDirection = randomDir + meToPlayer.normalized * speed;
				
				changeDir = 0.5f;
			}
			
			if(champion)
			{
				nextVenom -= Time.deltaTime;
				
				if(nextVenom < 0)
				{
					moveDirection = meToPlayer.normalized * 0.1f;
					
					legs.CrossFade("Acht_attack");
					
					venomFire -= Time.deltaTime;
					
					if(venomFire < 0 && numShots > 0)
					{
						GameObject temp = Instantiate(venomShot, fangs.position, Quaternion.identity) as GameObject;
						
						temp.rigidbody.velocity = (player.position - fangs.position).normalized * 40;
						
						numShots--;
						
						venomFire = 0.35f;
						
						// After the third shot the attack clip replays at speed -2, running it in
						// reverse before the final shot.
						if(numShots == 1)
						{
							legs["Acht_attack"].speed = -2;
							
							legs.Play("Acht_attack");
						}
					}
					else if(numShots <= 0)
					{
						// Integer Random.Range gives 2, so the next burst starts 2 seconds later,
						// with its first shot a further 0.7 seconds in.
						nextVenom = Random.Range(2, 3);
						venomFire = 0.7f;
						numShots = 4;
					}
				}
				else
				{
					if(!legs.isPlaying)
					{
						legs.Play("Acht");
						legs["Acht_attack"].speed = 1;
					}
					
					moveDirection = meToPlayer.normalized * speed * 1.5f;
				}
			}
			else
			{
				legs.CrossFade("the_recluse");
			}
			
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0, moveDirection.z)), Time.deltaTime * 15);
			
			// Vertical speed carries over from the controller's last move and gains 20 units per
			// second of downward speed, so a blocked fall, as on the ground, restarts near zero.
			gravity = controller.velocity.y;
			gravity -= Time.deltaTime * 20.0f;
			
			moveDirection.y = gravity;
			
			controller.Move(moveDirection * Time.deltaTime);
		}
		else
		{
			Instantiate(deadBody, myTransform.position, myTransform.rotation);
			
			daddy.enemies--;
			
			Destroy(gameObject);
		}
	}
}
