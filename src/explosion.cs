/*
 * On spawn, damages every collider with a healthMessenger within range, a tenth as much for
 * Player-tagged ones, and pushes any rigidbodies outward with a fixed force.
 */
using UnityEngine;

public class explosion : MonoBehaviour {
	public GameObject blood;
	public float damage = 10.0f;
	public float range = 6.0f;

	void Start () {
		Collider[] hit = Physics.OverlapSphere(transform.position, range);
		for (int i = 0; i < hit.Length; i++) {
			if (hit[i].GetComponent<healthMessenger>()) {
				if (hit[i].tag != "Player") {
					hit[i].GetComponent<healthMessenger>().takeDamage(damage);
				} else {
					hit[i].GetComponent<healthMessenger>().takeDamage(damage / 10);
				}
			}
			if (hit[i].GetComponent<Rigidbody>()) {
				// The push weakens with distance from the centre out to range.
				hit[i].GetComponent<Rigidbody>().AddExplosionForce(10.0f, transform.position, range);
			}
		}
	}
	
	void Update () {

	}
}
