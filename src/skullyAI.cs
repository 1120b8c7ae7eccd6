/*
 * Drives a Rigidbody enemy that turns toward the player and, while alive, switches between
 * wandering and spawning spiders. While wandering it takes a random heading of speed 10 every 1 to
 * 2 seconds, or at once when a 4-unit ray ahead hits something. It aims its eyes at the player and
 * fires bullet bursts from the two eyeholes. After each burst it waits 2 seconds and counts down
 * nextSpawn; at zero it opens its jaw and spawns spiders registered with its room. At zero health
 * it leaves a dead body and leaves the room count.
 */
using UnityEngine;

public class skullyAI : MonoBehaviour {

	public GameObject deadBody;
	public Transform[] eyes;
	public roomData daddy;

	/// <summary>
	/// numShots and nextSpawn both start at 0, so the first shot check already begins spider
	/// spawning; afterwards nextSpawn is 3, 4 or 5 bursts.
	/// </summary>
	int nextSpawn;

	health myHealth;
	Transform myTransform;
	Rigidbody myBody;
	Transform playerTransform;
	Animation jawDrop;
	Vector3 randomDir;
	float changeDirection;
	float fireRate;
	public GameObject bullet;
	public GameObject spider;
	public Transform[] eyeholes;
	public Transform mouth;
	int currentEye;
	int numShots;
	Vector3 meToPlayer;
	bool spawningSpiders;

	// Use this for initialization
	void Start () {
		myHealth = GetComponent<health>();
		myTransform = transform;
		myBody = rigidbody;
		playerTransform = GameObject.Find("Player").transform;
		jawDrop = myTransform.FindChild("Skullito").gameObject.animation;
	}
	
	// Update is called once per frame
	void Update () {
		if (myHealth.currentHealth > 0)
		{
			
			meToPlayer = playerTransform.position - myTransform.position;
			
			fireRate -= Time.deltaTime;
			
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(meToPlayer), Time.deltaTime);
			
			if (spawningSpiders)
			{
				myBody.velocity = Vector3.zero;

				if (fireRate < 0)
				{
					if (numShots > 0)
					{
						GameObject spawnedSpider = Instantiate(spider, mouth.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)), Quaternion.LookRotation(mouth.forward)) as GameObject;					
						// Each spider adds one to the room's enemy count and is handed the same
						// room reference.
						daddy.enemies++;
						spawnedSpider.GetComponent<recluseAi>().daddy = daddy;
						fireRate = Random.Range(.1f, .25f);
						numShots--;
					}
					else
					{
						spawningSpiders = false;
						// Playing the jaw clip backwards closes the jaw that opened when spawning
						// began.
						jawDrop["Skullito"].speed = -1;
						jawDrop.CrossFade("Skullito");
						fireRate = Random.Range(2, 3);
						numShots = Random.Range(4, 8);				
					}
				}
			}
			else
			{			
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
				
				eyes[0].forward = playerTransform.position - eyes[0].position;
				eyes[1].forward = playerTransform.position - eyes[1].position;
				
				
				myBody.velocity = randomDir;
				
				if (fireRate < 0)
				{
					if (numShots > 0)
					{
						GameObject spawnedBullet = Instantiate(bullet, eyeholes[currentEye].position, Quaternion.identity) as GameObject;
						spawnedBullet.rigidbody.velocity = (playerTransform.position - spawnedBullet.transform.position).normalized * 35;
						
						currentEye++;
						if (currentEye > 1)
						{currentEye = 0;}
						
						fireRate = .15f;
						numShots--;
					}
					else
					{
						nextSpawn--;
						if (nextSpawn <= 0)
						{
							spawningSpiders = true;
							fireRate = Random.Range(.5f, 1f);
							numShots = Random.Range(4, 8);
							jawDrop["Skullito"].speed = 1;
							jawDrop.CrossFade("Skullito");
							nextSpawn = Random.Range(3, 6);
						}
						else
						{
							fireRate = Random.Range(2, 3);
							numShots = Random.Range(4, 8);
						}
					}
				}
			}		
		}
		else
		{
			Instantiate(deadBody, myTransform.position, myTransform.rotation);
			daddy.enemies--;	
			Destroy(gameObject);
		}
	}
}
