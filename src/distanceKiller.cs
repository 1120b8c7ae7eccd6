/*
 * Turns this object's children off when the player is more than 48 units away and back on once
 * within 48, checking about every 1.1 seconds rather than every frame.
 */
using UnityEngine;

public class distanceKiller : MonoBehaviour {

	Transform player;
	bool activated = true;
	GameObject[] children;
	float timer;

	// Use this for initialization
	void Start () {
		player = GameObject.Find("Player").transform;
		// The child list is captured once at start, so children added later are never toggled.
		children = new GameObject[transform.childCount];
		for(int i = 0; i < transform.childCount; i++)
		{
			children[i] = transform.GetChild(i).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {
	timer -= Time.deltaTime;

		if (timer < 0)
		{
			if (activated)
			{
				if (Vector3.Distance(transform.position, player.position) > 48)
				{
					activated = false;
					for(int i = 0; i < children.Length; i++)
					{
						children[i].SetActive(false);
					}
				}
			}
			else if (!activated && Vector3.Distance(transform.position, player.position) < 48)
			{
				activated = true;
				for(int i = 0; i < children.Length; i++)
				{
					children[i].SetActive(true);
				}
			}
			
			timer = 1.1f;
		}
	}
}
