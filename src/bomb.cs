/*
 * Counts down a 1.68-second fuse while growing its light, then spawns an explosion with its
 * damage, doubled for a powder keg, and destroys itself.
 */
using UnityEngine;

public class bomb : MonoBehaviour {
	private float timer = 1.68f;

	public float damage = 10.0f;
	public bool powderKeg = false;

	public bool bubbleGum = false;
	private bool stuck = false;
		
	private Light myLight;

	public GameObject explosion;
	

	void Start () {
		
		myLight = light;
	}
	
	void Update () {
		timer -= Time.deltaTime;
		light.intensity += Time.deltaTime;
		light.range += Time.deltaTime;
		if (timer < 0) {
			GameObject expl = Instantiate(explosion, transform.position, transform.rotation) as GameObject;
			expl.GetComponent<explosion>().damage = damage;
			if (powderKeg) {
				expl.GetComponent<explosion>().damage *= 2;
			}
			Destroy(gameObject);
		}
	}

	void OnCollisionEnter(Collision collision) {
		if (bubbleGum) {
			// Bubble gum sticks once, to the first non-player thing hit, by parenting to it and
			// removing the rigidbody.
			if(stuck == false && collision.gameObject.tag != "Player") {
				transform.parent = collision.transform;
				Destroy(rigidbody);
				stuck = true;
			}
		}
	}
}
