using UnityEngine;

public class iAmTrident : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			// The pickup is consumed on any player contact, but the trident is enabled only when
			// the current gun is already "Trident".
			if (other.GetComponent<controls>().myGun == "Trident") {
				other.gameObject.GetComponent<controls>().trident.gameObject.SetActive(true);
			}
			Destroy(gameObject);
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
