/*
 * Steers a rigidbody toward the player at a constant speed of four times its starting speed. Each
 * frame it blends the velocity toward the offset to the player and rescales it, so a body launched
 * at 5 moves at 20.
 */
using UnityEngine;

public class homing : MonoBehaviour 
{
	Transform myTransform;
	
	Transform playerTransform;
	
	Rigidbody myBody;
	
	float speed;
	
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		
		myBody = rigidbody;
		
		playerTransform = GameObject.Find("Player").transform;
		
		speed = myBody.velocity.magnitude * 4;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 meToPlayer = playerTransform.position - myTransform.position;
		
		myBody.velocity = Vector3.Lerp(myBody.velocity, meToPlayer, Time.deltaTime * 10);
		
		myBody.velocity = myBody.velocity.normalized * speed;
	}
}
