using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out each floor as a chain of rooms on a square grid around the Spawn Room, with that
/// floor's boss room last.
/// </summary>
public class floorGenerator : MonoBehaviour {

	public GameObject[] rooms;
	public GameObject[] bossRooms;
	public int roomsPerFloor = 4;
	public float cellSize = 24;
	int floor;

	// Use this for initialization
	void Start () {
		generateNextLevel();
	}

	public void generateNextLevel () {
		List<Vector2> taken = new List<Vector2>();
		taken.Add(new Vector2(0, 0));
		Vector2[] sides = { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) };

		for (int i = 0; i <= roomsPerFloor; i++) {
			// Each room takes a free cell beside the last one; a chain that has walled itself in
			// goes on from an earlier room.
			List<Vector2> free = new List<Vector2>();
			for (int last = taken.Count - 1; last >= 0 && free.Count == 0; last--) {
				foreach (Vector2 side in sides) {
					Vector2 cell = new Vector2(taken[last].x + side.x, taken[last].y + side.y);
					if (!taken.Contains(cell)) {
						free.Add(cell);
					}
				}
			}
			Vector2 next = free[Random.Range(0, free.Count)];
			taken.Add(next);

			GameObject prefab = i < roomsPerFloor ? rooms[Random.Range(0, rooms.Length)] : bossRooms[floor];
			GameObject room = Instantiate(prefab, transform.position + new Vector3(next.x * cellSize, 0, next.y * cellSize), Quaternion.identity) as GameObject;

			if (i == roomsPerFloor) {
				// The last floor's elevator rolls the credits.
				room.transform.FindChild("Elevator").GetComponent<elevatorScript>().finalBoss = floor == bossRooms.Length - 1;
			}
		}
		floor++;
	}
}
