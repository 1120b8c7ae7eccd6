/*
 * Passes damage from a hit collider to the health on target: while armor is positive it absorbs
 * the whole hit, otherwise health drops, both scaled by damageMutliplier.
 */
using UnityEngine;

public class healthMessenger : MonoBehaviour {
	private GameObject text;
	public GameObject target;
	public float damageMutliplier = 1;

	void Start () {

	}
	
	void Update () {

	}

	public void takeDamage( float howMuch , bool poison = false) {
		if (target) {
			if (target.GetComponent<health>().armor <= 0) {
				target.GetComponent<health>().currentHealth -= howMuch * damageMutliplier;
			} else {
				target.GetComponent<health>().armor -= howMuch * damageMutliplier;
			}
			// Poison adds the unscaled amount to poisonLevel.
			if (poison) {
				target.GetComponent<health>().poisonLevel += howMuch;
			}
			if (target.GetComponent<health>().mySound) {
				AudioSource.PlayClipAtPoint(target.GetComponent<health>().mySound, transform.position);
			}
			// Bosses also subtract the scaled hit from the shared Boss Health total.
			if (target.GetComponent<health>().isBoss) {
				GameObject.Find("Boss Health").GetComponent<bossHealth>().currentHealth -= howMuch * damageMutliplier;
			}
		}
	}
}
