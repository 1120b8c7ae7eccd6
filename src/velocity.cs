/*
 * Holds a velocity vector and each frame lowers its y by gravity per second.
 */
using UnityEngine;

public class velocity : MonoBehaviour {
	public Vector3 vel;
	public float gravity = 20f;

	void Start () {

	}

	void Update () {
		if (gravity != 0) {
			vel -= new Vector3(0, gravity * Time.deltaTime, 0);
		}
	}
}
