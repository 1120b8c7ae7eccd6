/*
 * Runs an elevator that closes once the player enters. After five seconds inside, it either spawns
 * the credits object or moves on to the next level: it reparents itself under the spawn room,
 * destroys cloned objects outside that room, takes the spawn elevator's place and asks the spawn
 * room to generate the next level. A spawn-point elevator just opens and ignores entries.
 */
using UnityEngine;
using System;

public class elevatorScript : MonoBehaviour {

	bool opened = false;
	public bool isSpawnPoint;
	bool playerIsIn;
	float stayTime;
	public bool finalBoss;
	public GameObject credits;

	// Use this for initialization
	void Start () {
		animation["elevator_open"].wrapMode = WrapMode.Once;
		animation["elevator_close"].wrapMode = WrapMode.Once;
		animation["elevator_close"].speed = 2.5f;

		if (!isSpawnPoint)
		{
			animation.Play("elevator_close");
		}
		else
		{
			animation.Play("elevator_open");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if (playerIsIn && !isSpawnPoint)
		{
			stayTime += Time.deltaTime;

			if (stayTime > 5)
			{
				if (finalBoss)
				{
					Instantiate(credits);
					// Clearing the flag and the timer makes the credits spawn once per stay.
					playerIsIn = false;
					stayTime = 0;
				}
				else
				{
					// Reparenting first puts this elevator under Spawn Room, so the clone sweep
					// below skips it even if its name holds "(Clone)".
					transform.parent = GameObject.Find("Spawn Room").transform;

					GameObject[] allObjects = (GameObject[])FindSceneObjectsOfType(typeof(GameObject));
					foreach (GameObject o in allObjects)
					{
						Transform t = o.transform;
						while (t.parent != null)
						{
							t = t.parent;
						}
				
						if (t.name != "Spawn Room" && o.name.Contains("(Clone)"))
						{					
							Destroy(o);
						}

					}

					// The offset is taken before the elevator moves, so the player is shifted by
					// the same amount and keeps its place inside.
					Vector3 deltaPos = GameObject.Find("Spawn Elevator").transform.position - transform.position;
					Quaternion deltaRot = GameObject.Find("Spawn Elevator").transform.rotation * Quaternion.Inverse(transform.rotation);
		
					transform.position = GameObject.Find("Spawn Elevator").transform.position;
					GameObject.Find("Player").transform.position += deltaPos;

					Destroy(GameObject.Find("Spawn Elevator"));
					name = "Spawn Elevator";

					GameObject.Find("Spawn Room").GetComponent<floorGenerator>().generateNextLevel();
					GameObject.Find("Spawn Room").GetComponent<roomData>().spawnedDoors = false;
					animation.Play("elevator_open");
					isSpawnPoint = true;
				}
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (!isSpawnPoint && !playerIsIn  && other.tag == "Player")
		{
			animation.Play("elevator_close");
			playerIsIn = true;
		}
	}
}
