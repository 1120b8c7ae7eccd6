/*
 * Draws a health bar: at zero health it hides the bar and frame renderers; otherwise it shows them
 * and scales this object's x by the health fraction.
 */
using UnityEngine;

public class bossHealth : MonoBehaviour {

	public float currentHealth;
	public float maxHealth;

	Transform myTransform;

	public GameObject bar;
	public GameObject frame;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (currentHealth > maxHealth)
		{
			maxHealth = currentHealth;	
		}

		if (currentHealth <= 0)
		{
			maxHealth = currentHealth = 0;
			bar.renderer.enabled = false;
			frame.renderer.enabled = false;
		}
		else
		{
			bar.renderer.enabled = true;
			frame.renderer.enabled = true;

			// Raising maxHealth to currentHealth keeps it above zero here. For example, 30 of 60
			// health gives an x scale of 0.5 * .02 = .01.
			myTransform.localScale = new Vector3(currentHealth / maxHealth * .02f, 1, .0051f);
		}
	}
}
