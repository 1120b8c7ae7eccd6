/*
 * Drives a CharacterController enemy that alternates between two modes while alive. When nextVomit
 * runs out it stops, turns toward the player and plays its attack clip, firing twelve lava balls
 * from the mouth, then goes back to walking on a new timer. While walking it fires bullets from
 * the two eyeholes in turn and heads toward the player. Gravity is added each frame, and at zero
 * health it leaves a dead body, lowers the room's enemy count and destroys itself.
 */
using UnityEngine;

public class rustleAI : MonoBehaviour {

	public GameObject deadBody;
	float speed = 9;

	health myHealth;
	Transform myTransform;
	Transform playerTransform;

	Animation anm;
	CharacterController cntrlr;
	Vector3 randomDir;
	float changeDirection;
	float fireRate;
	public GameObject bullet;
	public Transform[] eyeholes;
	public Transform mouth;
	int currentEye;
	Vector3 meToPlayer;
	Vector3 moveDirection;
	float gravity;
	float changeDir;
	public roomData daddy;
	float nextVomit;
	bool vomiting;
	int numShots = 12;
	public GameObject lavaBall;

	// Use this for initialization
	void Start () {
		myHealth = GetComponent<health>();
		myTransform = transform;
		playerTransform = GameObject.Find("Player").transform;
		cntrlr = GetComponent<CharacterController>();
		anm = myTransform.FindChild("Rustle_walk").gameObject.animation;
		anm["Rustle_attack"].speed = .5f;
	}
	
	// Update is called once per frame
	void Update () {
		if (myHealth.currentHealth > 0)
		{

			meToPlayer = playerTransform.position - myTransform.position;

			fireRate -= Time.deltaTime;

			nextVomit -= Time.deltaTime;

			if (nextVomit < 0)
			{
				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(new Vector3(meToPlayer.x, 0, meToPlayer.z)), Time.deltaTime * 5);
				moveDirection = Vector3.zero;

				// Shots start only once the attack clip is past .25 and then come every .15
				// seconds, so the twelve shots span about 1.65 seconds.
				if (anm["Rustle_attack"].time > .25f)
				{

					if (numShots > 0 && fireRate < 0)
					{
						GameObject spawnedBullet = Instantiate(lavaBall, mouth.position + new Vector3(Random.Range(-.1f, .1f), Random.Range(-.1f, .1f), Random.Range(-.1f, .1f)), mouth.rotation) as GameObject;

						spawnedBullet.rigidbody.velocity = mouth.forward * 20 + new Vector3(Random.Range(-5, 5), Random.Range(-5, 5), Random.Range(-5, 5));
						
						numShots--;
						fireRate = .15f;
					}

					// Resetting the clip time and numShots readies the next vomit; integer
					// Random.Range(3, 6) gives 3, 4 or 5 seconds of walking.
					if (numShots <= 0 && anm["Rustle_attack"].time > .8f)
					{
						nextVomit = Random.Range(3, 6);
						anm.CrossFade("Rustle_walk");
						anm["Rustle_attack"].time = 0;
						numShots = 12;
						randomDir = new Vector3(Random.Range(-speed/3, speed/3), Random.Range(-speed/3, speed/3), Random.Range(-speed/3, speed/3));									
						moveDirection = randomDir + meToPlayer.normalized * speed * 2;
						changeDir = .5f;
					}
				}
				else
				{
					anm.Play("Rustle_attack");
				}



			}
			else
			{
				anm.CrossFade("Rustle_walk");
				changeDirection -= Time.deltaTime;



				if (changeDirection <= 0)
				{
					randomDir = new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10));

					randomDir = randomDir.normalized * 10;

					changeDirection = Random.Range(1f, 2f);
				}

				if (Physics.Raycast(myTransform.position, randomDir.normalized, 4))
				{
					changeDirection = 0;
				}



				if (fireRate < 0)
				{
					GameObject spawnedBullet = Instantiate(bullet, eyeholes[currentEye].position, Quaternion.identity) as GameObject;
					spawnedBullet.rigidbody.velocity = (playerTransform.position - spawnedBullet.transform.position).normalized * 35;					
					
					currentEye++;
					// currentEye alternates between 0 and 1, so only the first two eyeholes fire.
					if (currentEye > 1)
					{currentEye = 0;}
					
					fireRate = .2f;
				}

				myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(new Vector3(moveDirection.x, 0, moveDirection.z)), Time.deltaTime * 15);


				changeDir -= Time.deltaTime;

				if (changeDir < 0)
				{
					randomDir = new Vector3(Random.Range(-speed/2, speed/2), Random.Range(-speed/2, speed/2), Random.Range(-speed/2, speed/2));
				
					moveDirection = randomDir + meToPlayer.normalized * speed * 2;

					changeDir = .5f;
				}



				moveDirection = meToPlayer.normalized * speed;
			}

			
			
			// Vertical speed comes from the controller's current velocity minus 20 per second, so
			// falls speed up over frames while horizontal motion is set fresh.
			gravity = cntrlr.velocity.y;
			
			gravity -= Time.deltaTime * 20;
			
			moveDirection.y = gravity;
			cntrlr.Move(moveDirection * Time.deltaTime);
		}
		else
		{
			Instantiate(deadBody, myTransform.position, myTransform.rotation);
			daddy.enemies--;	
			Destroy(gameObject);
		}
	}
}
