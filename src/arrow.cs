using UnityEngine;

public class arrow : MonoBehaviour {
	private Transform myTransform;
	private Rigidbody myBody;

	// Use this for initialization
	void Start () {
		myTransform = transform;
		myBody = rigidbody;
	}
	
	// Update is called once per frame
	void Update () {
		// Points the arrow along its flight path; a zero velocity gives a zero forward vector.
		myTransform.forward = rigidbody.velocity.normalized;
	}
}
