/*
 * Emits particles from a fixed pool. Start creates lifetime copies of the emission prefab as
 * children, each given a random velocity once. While emit is set, Update moves the next pooled
 * copy to a jittered spot near this object every emissionRate seconds, cycling through the pool.
 */
using UnityEngine;

public class fire : MonoBehaviour {

	Transform myTransform;
	float timer;
	public GameObject emission;
	public int lifetime = 6;
	public bool emit;
	public float emissionRate;
	public float randomPos;
	public Vector3 maxEmisionPower;
	public Vector3 minEmisionpower;
	int currentParticle;
	GameObject[] particles;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		particles = new GameObject[lifetime];
		for (int i = 0; i < lifetime; i++)
		{
			particles[i] = Instantiate(emission) as GameObject;
			particles[i].transform.parent = myTransform;
			Rigidbody rigid = particles[i].rigidbody;
			rigid.velocity = myTransform.TransformDirection(Random.Range(minEmisionpower.x, maxEmisionPower.x), Random.Range(minEmisionpower.y, maxEmisionPower.y), Random.Range(minEmisionpower.z, maxEmisionPower.z));
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(emit)
		{
			timer -= Time.deltaTime;

			if(timer < 0)
			{
				particles[currentParticle].transform.position = myTransform.position + new Vector3(Random.Range(-randomPos, randomPos), Random.Range(-randomPos, randomPos), Random.Range(-randomPos, randomPos));

				// With lifetime 6 the index runs 0 to 5 and then wraps to 0, so the oldest copy is
				// reused.
				currentParticle ++;
				
				if(currentParticle >= particles.Length)
				{
					currentParticle = 0;
				}
				timer = emissionRate;
			}
		}
	
	}
}
