/*
 * Gives each direct child with a rigidbody a random starting velocity, each axis drawn separately
 * between minus and plus explodeyNess.
 */
using UnityEngine;

public class bloodEffectInitializer : MonoBehaviour {
	public float explodeyNess;

	void Start () {

		foreach (Transform child in transform) {
			if (child.rigidbody) {
				child.rigidbody.velocity = new Vector3(
					Random.Range(-explodeyNess, explodeyNess),
					Random.Range(-explodeyNess, explodeyNess),
					Random.Range(-explodeyNess, explodeyNess)
				);
			}
		}
	}
	
	void Update () {

	}
}
