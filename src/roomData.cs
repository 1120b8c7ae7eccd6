using UnityEngine;

public class roomData : MonoBehaviour {

	public int enemies;
	public bool spawnedDoors;
	public Transform[] doorways;
	public GameObject door;

	// Update is called once per frame
	void Update () {
		if (!spawnedDoors) {
			// A doorway with no room's floor beyond it is shut with a copy of the door. A room's floor
			// is the collider on the object that holds its roomData.
			foreach (Transform doorway in doorways) {
				RaycastHit hit;
				// The ray rises from under the cell beyond, so the first thing it meets is a floor.
				if (!Physics.Raycast(doorway.position + doorway.forward * 3 - Vector3.up * 2, Vector3.up, out hit, 2) || !hit.collider.GetComponent<roomData>()) {
					Instantiate(door, doorway.position, doorway.rotation);
				}
			}
			spawnedDoors = true;
		}
	}
}
