/*
 * Drives a flying enemy that wanders in random directions at speed 5, faces the player and fires
 * bursts from its bulletOrigins in turn. A full-size one that dies spawns two small copies marked
 * split, which also drift toward the player and skip every other origin. A split one that dies
 * only leaves a small body.
 */
using UnityEngine;

public class irisAI : MonoBehaviour 
{
	public GameObject deadBody;
	public GameObject smallBody;
	
	public roomData daddy;

	health myHealth;
	Transform myTransform;
	Rigidbody myBody;
	Transform playerTransform;
	Animation wings;
	
	Vector3 randomDir;
	float changeDirection;
	
	float fireRate;
	public GameObject bullet;
	public Transform[] bulletOrigins;
	int numShots;
	
	Vector3 meToPlayer;
	bool spawningSpiders;
	
	public GameObject me;	
	public bool split;
	
	// Use this for initialization
	void Start ()
	{
		myHealth = GetComponent<health>();
		myTransform = transform;
		myBody = rigidbody;
		playerTransform = GameObject.Find("Player").transform;
		wings = myTransform.FindChild("iris_flight").gameObject.animation;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(myHealth.currentHealth > 0)
		{
			meToPlayer = playerTransform.position - myTransform.position;
			
			fireRate -= Time.deltaTime;
			
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(meToPlayer), Time.deltaTime * 5);
		
			wings.CrossFade("Iris_flight");
			
			changeDirection -= Time.deltaTime;
			
			if(changeDirection <= 0)
			{
				randomDir = new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10));
				
				randomDir = randomDir.normalized * 5;
				
				changeDirection = Random.Range(1.0f, 2.0f);
			}
			
			Ray ray = new Ray(myTransform.position, myBody.velocity.normalized);
			
			// Anything within 6 units along the current velocity forces a new direction next
			// frame.
			if(Physics.Raycast(ray, 6))
			{
				changeDirection = 0;
			}
			
			myBody.velocity = randomDir;
			
			if(split)
			{
				myBody.velocity += (playerTransform.position - myTransform.position).normalized * 5;
			}
			
			if(fireRate < 0)
			{
				// numShots counts down through bulletOrigins from the last index. It starts at 0,
				// so the first burst fires from origin 0 only. With 4 origins, a split copy fires
				// from 3 and 1, then reaches -1 and pauses.
				if(numShots >= 0)
				{
					GameObject temp = Instantiate(bullet, bulletOrigins[numShots].position, Quaternion.identity) as GameObject;
					
					temp.rigidbody.velocity = (playerTransform.position - temp.transform.position).normalized * 25;
					
					fireRate = 0.1f;
					
					numShots--;
					
					if(split)
					{
						numShots--;
					}
				}
				else
				{
					// Integer Random.Range(2, 3) always gives 2, so each pause is 2 seconds.
					fireRate = Random.Range(2, 3);
					
					numShots = bulletOrigins.Length - 1;
				}
			}
		}
		else
		{
			if(!split)
			{
				GameObject temp = Instantiate(me, myTransform.position + myTransform.right * 2, myTransform.rotation) as GameObject;
				
				temp.GetComponent<irisAI>().split = true;
				
				temp.GetComponent<health>().currentHealth = 50;
				
				temp.GetComponent<irisAI>().daddy = daddy;
				
				temp.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				
				// Each copy adds one to the room's enemies count and this object removes one
				// below, so a full split raises the count by one in all.
				daddy.enemies++;
				
				
				GameObject tempTwo = Instantiate(me, myTransform.position - myTransform.right * 2, myTransform.rotation) as GameObject;
				
				tempTwo.GetComponent<irisAI>().split = true;
				
				tempTwo.GetComponent<health>().currentHealth = 50;
				
				tempTwo.GetComponent<irisAI>().daddy = daddy;
				
				tempTwo.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
				
				daddy.enemies++;
				
				split = true;
				
				Instantiate(deadBody, myTransform.position, myTransform.rotation);
			}
			else
			{
				Instantiate(smallBody, myTransform.position, myTransform.rotation);
			}
			
			daddy.enemies--;
			
			Destroy(gameObject);
		}
	}
}
