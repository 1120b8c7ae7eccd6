/*
 * Handles a projectile's hits: each frame it casts a ray along its rigidbody's velocity, and a hit
 * close enough ahead deals damage through the target's healthMessenger, spawns splash effects and
 * holes chosen by the hit's tag, and destroys the projectile unless noKill is set. noHurtPlayer
 * spares Player-tagged colliders, and isRetrievable leaves deadBody where the projectile was.
 */
using UnityEngine;

public class bulletTracker : MonoBehaviour {
	public bool noHurtPlayer = false;
	public float damage;
	public bool poison = false;

	public bool isRetrievable = false;
	public bool noKill = false;
	public GameObject deadBody;

	public Vector2 wallSplash;
	public Vector2 charSplash;

	private Transform myTransform;
	private Rigidbody myBody;
	private RaycastHit hitInfo = new RaycastHit();

	public GameObject charEffect;
	public GameObject wallEffect;
	public GameObject charHole;
	public GameObject wallHole;

	void Start () {
		myTransform = transform;
		myBody = rigidbody;
	}
	
	void Update () {
		// The ray reaches as far as the projectile travels in one second.
		Physics.Raycast(myTransform.position, myBody.velocity.normalized, out hitInfo, myBody.velocity.magnitude);
	    if (hitInfo.collider) {
			// A hit counts within the distance covered in a twenty-fifth of a second, e.g. 2 units
			// at speed 50; at speed 100 or more any hit on the ray counts.
			if (hitInfo.distance <= myBody.velocity.magnitude / 25 || myBody.velocity.magnitude >= 100) {
				if (noHurtPlayer) {
					if (hitInfo.collider.tag != "Player") {
						if (hitInfo.collider.gameObject.GetComponent<healthMessenger>()) {
							hitInfo.collider.gameObject.GetComponent<healthMessenger>().takeDamage(damage, poison);
						}
					}
				} else {
					if (hitInfo.collider.gameObject.GetComponent<healthMessenger>()) {
						hitInfo.collider.gameObject.GetComponent<healthMessenger>().takeDamage(damage, poison);
					}
				}
				if (hitInfo.collider.tag == "Wall") {
					// The float count makes the loop run up to the next whole number: a draw of
					// 2.5 spawns 3 effects.
					float howMany = Random.Range(wallSplash.x, wallSplash.y);
					for (int i = 0; i < howMany; i++) {
						Instantiate(wallEffect, hitInfo.point + new Vector3(Random.Range(-0.25F, 0.25F), Random.Range(-0.25F, 0.25F), Random.Range(-0.25F, 0.25F)), Quaternion.identity);
					}
					if (wallHole) {
						Instantiate(wallHole, hitInfo.point, Quaternion.identity);

					}
				} else if (hitInfo.collider.tag == "Character" || hitInfo.collider.tag == "Player") {
					float howMany = Random.Range(charSplash.x, charSplash.y);
					for (int i = 0; i < howMany; i++) {
						Instantiate(charEffect, hitInfo.point + new Vector3(Random.Range(-0.25F, 0.25F), Random.Range(-0.25F, 0.25F), Random.Range(-0.25F, 0.25F)), Quaternion.identity);
					}
				}
				if (isRetrievable) {
					Instantiate(deadBody, myTransform.position, myTransform.rotation);
				}
				if (!noKill) {
				Destroy(gameObject);
				}
			}
		}
	}
}
