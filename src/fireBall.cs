/*
 * Builds a projectile that first grows by switching on its numbered children, one every 0.01
 * seconds, then detaches, flies at the player and keeps moving a pool of 20 emission objects
 * around itself. Start must fill the pool before Update's emission branch indexes it, and the
 * spawned flag separates the growing phase from the flying phase.
 */
using UnityEngine;

public class fireBall : MonoBehaviour
{
	
	public GameObject emission;
	
	public float emmisionRate;
	public float emmisionPower;
	public float randomPos;
	
	float timer;
	
	Transform myTransform;
	
	Transform player;
	
	int currentSpawn = 1;
	
	public bool spawned;
	
	int currentParticle;
	
	GameObject[] particles;
	
	// Use this for initialization
	void Start ()
	{
		myTransform = transform;
		
		timer = 0.1f;
		
		player = GameObject.Find("Player").transform;
		
		// Fixed pool of 20. Each object gets a random velocity of up to emmisionPower per axis and
		// stays parented to this object.
		particles = new GameObject[20];
		
		for(int i = 0; i < 20; i++)
		{
			particles[i] = Instantiate(emission) as GameObject;
			
			particles[i].transform.parent = myTransform;
			
			particles[i].rigidbody.velocity = new Vector3(Random.Range(-emmisionPower, emmisionPower), Random.Range(-emmisionPower, emmisionPower), Random.Range(-emmisionPower, emmisionPower));
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		timer -= Time.deltaTime;
		
		if(timer < 0)
		{
			if(!spawned)
			{
				// Children are looked up by name, so currentSpawn 1 finds the child named "1". An
				// already active child ends growth early, the same as reaching 40.
				if(myTransform.FindChild(currentSpawn.ToString()).gameObject.activeSelf == false)
				{
					myTransform.FindChild(currentSpawn.ToString()).gameObject.SetActive(true);
				
					currentSpawn++;
					timer = 0.01f;
				
					if(currentSpawn > 39)
					{
						spawned = true;
					
						// Integer Random.Range excludes the max, so the launch speed is 15 to 19.
						rigidbody.velocity = (player.position - myTransform.position).normalized * Random.Range(15, 20);
						
						myTransform.parent = null;
						timer = 0;
					}
				}
				else
				{
					spawned = true;
					
					rigidbody.velocity = (player.position - myTransform.position).normalized * Random.Range(15, 20);
						
					myTransform.parent = null;
					timer = 0;
				}
			}
			else
			{
				particles[currentParticle].transform.position = myTransform.position + new Vector3(Random.Range(-randomPos, randomPos), Random.Range(-randomPos, randomPos), Random.Range(-randomPos, randomPos));
				
				currentParticle++;
				
				if(currentParticle >= particles.Length)
				{
					currentParticle = 0;
				}
				
				timer = emmisionRate;
			}
		}
	}
}
