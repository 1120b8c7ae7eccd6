/*
 * Starts the rigidbody at a random velocity, each axis between minVel and maxVel, given in local
 * space.
 */
using UnityEngine;

public class randomVelocity : MonoBehaviour {
	public Vector3 minVel;
	public Vector3 maxVel;

	void Start () {
		rigidbody.velocity = transform.TransformDirection(Random.Range(minVel.x, maxVel.x), Random.Range(minVel.y, maxVel.y), Random.Range(minVel.z, maxVel.z));
	}
	
	void Update () {
	
	}
}
