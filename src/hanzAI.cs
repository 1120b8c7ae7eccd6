/*
 * Runs a boss that cycles among three attacks held in the attack field: 0 calls up rising saws
 * around the player, 1 chases and deals contact damage, and 2 fires a burst of bullets. Each state
 * sets speed, and Update then moves toward the player at that speed, so the state decides whether
 * the boss walks. Chase picks the next state when its timer runs out, and the other two always
 * hand back to chase. At zero health it leaves a body, lowers the room's enemies count and
 * destroys itself.
 */
using UnityEngine;

public class hanzAI : MonoBehaviour 
{
	Transform myTransform;
	
	Transform player;
	
	CharacterController controller;
	
	health myHealth;
	
	public GameObject deadBody;
	
	public roomData daddy;
	
	Vector3 meToPlayer;
	
	public int attack;
	
	public GameObject saw;
	public GameObject light;
	
	float sawRate;
	float groundSpikeTime;
	float runTime;
	float damagePlayer;
	
	int numShots;
	
	public Transform muzzle;
	public GameObject bullet;
	
	string fire = "Hanz_one_shot";
	string run = "Hanz_run_01";
	string salute = "Hanz_salute";
	
	public float speed = 4;

	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		
		player = GameObject.Find("Player").transform;
		
		controller = GetComponent<CharacterController>();
		
		myHealth = GetComponent<health>();
		
		attack = 1;
		
		// Integer Random.Range excludes the top, so these timers are 4 or 5 seconds and numShots
		// is 3 to 6.
		runTime = Random.Range(4, 6);
		
		groundSpikeTime = Random.Range(4, 6);
		
		numShots = Random.Range(3, 7);
		
		animation[fire].wrapMode = WrapMode.Once;
		animation[salute].wrapMode = WrapMode.Once;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(myHealth.currentHealth > 0)
		{
			meToPlayer = player.position - myTransform.position;
			
			if(attack == 0)
			{
				groundSpikes();
			}
			
			if(attack == 1)
			{
				chase();
			}
			
			if(attack == 2)
			{
				shoot();
			}
			
			// Normalized only after the states run, because chase measures distance from the raw
			// vector.
			meToPlayer.Normalize();
			
			controller.SimpleMove(meToPlayer * speed);
			
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(new Vector3(meToPlayer.x, 0, meToPlayer.z)), Time.deltaTime * 15);
		}
		else
		{
			Instantiate(deadBody, myTransform.position, myTransform.rotation);
			
			daddy.enemies--;
			
			Destroy(gameObject);
		}
	}
	
	void groundSpikes()
	{
		speed = 0;
		
		if(!animation.isPlaying)
		{
			animation.Stop();
		}
		
		sawRate -= Time.deltaTime;
		
		if(sawRate < 0)
		{		
			// Integer offsets of -8 to 7 on x and z. The saw starts 50 units below and rises at 50
			// per second, with a light 10 units above.
			Vector3 pos = new Vector3(player.position.x + Random.Range(-8, 8), myTransform.position.y, player.position.z + Random.Range(-8, 8));
			
			Instantiate(light, pos + new Vector3(0, 10, 0), myTransform.rotation);
			
			GameObject temp = Instantiate(saw, pos + new Vector3(0, -50, 0), myTransform.rotation) as GameObject;
			
			temp.rigidbody.velocity = new Vector3(0, 50, 0);
			
			sawRate = Random.Range(0.25f, 0.5f);
		}
		
		groundSpikeTime -= Time.deltaTime;
		
		if(groundSpikeTime < 0)
		{			
			groundSpikeTime = Random.Range(4, 6);
			
			attack = 1;
		}
		
	}
	
	void chase()
	{
		speed = 8;
		
		animation.CrossFade(run);
		
		runTime -= Time.deltaTime;
		
		damagePlayer -= Time.deltaTime;
		
		Vector2 meToPlayerTwo = new Vector2(meToPlayer.x, meToPlayer.z);
		
		if(meToPlayerTwo.magnitude < 4 && damagePlayer < 0)
		{
			player.gameObject.GetComponent<healthMessenger>().takeDamage(1, false);
			
			damagePlayer = 1;
		}
		
		if(runTime < 0)
		{	
			runTime = Random.Range(4, 6);
			
			// Even odds of the saw attack, which also plays the salute, or of shooting.
			if(Random.Range(0, 2) == 0)
			{
				animation.CrossFade(salute);
				
				attack = 0;
			}
			else
			{
				attack = 2;
			}
		}
	}
	
	void shoot()
	{
		speed = 0;
		
		if(numShots > 0)
		{
			// Each shot waits for the previous fire clip to end; that clip is set to play once in
			// Start.
			if(!animation.isPlaying)
			{
				animation.CrossFade(fire);
				
				numShots--;
				
				GameObject temp = Instantiate(bullet, muzzle.position, muzzle.rotation) as GameObject;
				
				temp.rigidbody.velocity = (player.position - temp.transform.position).normalized * 50;
			}
		}
		else
		{
			numShots = Random.Range(3, 7);
			
			attack = 1;
		}
	}
}
