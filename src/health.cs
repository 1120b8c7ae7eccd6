/*
 * Holds a character's health, armor and poison, and can show them as heart and armor icons. Start
 * attaches healthMessenger components to this object and, if labelKids, to every descendant, all
 * targeting this object so hits on any part land here. Each frame clamps health, turns negative
 * armor into health loss, drains health under heavy poison, decays poison and updates icons.
 */
using UnityEngine;

public class health : MonoBehaviour {
	public bool isBoss = false;

	public bool drawHealth = false;
	public AudioClip mySound;
	public bool criticals = false;
 	public float currentHealth;
	public float maxHealth;
	public float armor = 0.0F;
	public GameObject poisonEffect;
	public float poisonLevel = 0.0F;
	public Transform fullHealth;
	public Transform emptyHealth;
	public Transform fullArmor;
	public bool labelKids = true;
	public float shownDamageMultiplier = 1.0F;
	private GameObject[] fullHearts;
	private GameObject[] emptyHearts;
	private GameObject[] armors;

	void Start () {
		gameObject.AddComponent<healthMessenger>();
		gameObject.GetComponent<healthMessenger>().target = gameObject;
		if (labelKids == true) {
			labelChildren(transform);
		}
		if (drawHealth == true) {
			if (fullHealth) {
				fullHearts = new GameObject[fullHealth.childCount];
		   		 // Icon children must be named 1 to childCount; slot i-1 holds the child named i.
		   		 for (int i = 1; i < fullHearts.Length + 1; ++i) {
		       		 fullHearts[i - 1] = fullHealth.FindChild(i.ToString()).gameObject;
		   	 }
			}
			if (emptyHealth) {
				emptyHearts = new GameObject[emptyHealth.childCount];
		   		 for (int i = 1; i < emptyHearts.Length + 1; ++i) {
		       		 emptyHearts[i - 1] = emptyHealth.FindChild(i.ToString()).gameObject;
		   	 }
			}
			if (fullArmor) {
				armors = new GameObject[fullArmor.childCount];
		   		 for (int i = 1; i < armors.Length + 1; ++i) {
		       		 armors[i - 1] = fullArmor.FindChild(i.ToString()).gameObject;
		   	 }
			}
		}
		// A boss adds its starting health to the shared Boss Health total.
		if (isBoss) {
			GameObject.Find("Boss Health").GetComponent<bossHealth>().currentHealth += currentHealth;
		}
	}
	
	void Update () {
		if (currentHealth > maxHealth) {
			currentHealth = maxHealth;
		}
		// Negative armor is damage past the armor, e.g. armor -3 takes 3 off health and resets
		// armor to 0.
		if (armor < 0) {
			currentHealth += armor;
			armor = 0;
		}
		if (poisonLevel > 5.0F) {
			if (poisonEffect) {
				poisonEffect.SetActive(true);
			}
			// Poison above 5 drains a fifth of its level per second, e.g. level 10 drains 2 health
			// per second while decaying by 2 per second.
			currentHealth -= poisonLevel * Time.deltaTime / 5;
			if (isBoss) {
				GameObject.Find("Boss Health").GetComponent<bossHealth>().currentHealth -= poisonLevel * Time.deltaTime / 5;
			}
		} else {
			if (poisonEffect) {
				poisonEffect.SetActive(false);
			}
		}
		if (poisonLevel > 0) {
			poisonLevel -= Time.deltaTime * 2;
		}
		if (drawHealth == true) {
			for (int i = 0; i < fullHearts.Length; i++){
				// Hearts are filled by health, and the empty outline bounded by maxHealth, both
				// scaled down by shownDamageMultiplier.
				if (i < currentHealth / shownDamageMultiplier) {
					fullHearts[i].SetActive(true);
					emptyHearts[i].SetActive(false);
				} else if (i < maxHealth / shownDamageMultiplier) {
					fullHearts[i].SetActive(false);
					emptyHearts[i].SetActive(true);					
				} else {
					fullHearts[i].SetActive(false);
					emptyHearts[i].SetActive(false);
				}
			}
			if (fullArmor) {
				for (int i = 0; i < armors.Length; i++){
					// Armor icon i shows while i is below armor, so armor 2.5 shows three icons.
					if (i < armor) {
						armors[i].SetActive(true);
					} else {
						armors[i].SetActive(false);
					}
				}
			}
		}
	}
	 
	void labelChildren(Transform parent) {
		foreach (Transform child in parent) {
		// Without criticals, children take the parent's tag, so hit code treats them as the
		// parent's kind; with criticals they keep their own tags.
		if (!criticals) {
			child.tag = parent.tag;
		}		
		child.gameObject.AddComponent<healthMessenger>();
		child.GetComponent<healthMessenger>().target = gameObject;
		labelChildren(child);
		}
	}
}
