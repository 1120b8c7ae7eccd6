/*
 * Checks the generated floors by starting the game under several seeds and reading the rooms back
 * out of the scene. Rooms collects every roomData object except the spawn room. Cell turns a
 * position into a grid coordinate, so tests can compare rooms as cells. RideTheElevator uses Rooms
 * to move the player from one floor to the next, and several tests call Quiet before moving the
 * player so that enemies don't upset the timing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FloorTests : Game {
	/// <summary>
	/// The list keeps the order FindObjectsOfType returns, and the chain test reads the hall at
	/// index 4, so it depends on that order.
	/// </summary>
	static List<GameObject> Rooms() {
		List<GameObject> rooms = new List<GameObject>();
		foreach (roomData room in (roomData[])Object.FindObjectsOfType(typeof(roomData))) {
			if (room.name != "Spawn Room") {
				rooms.Add(room.gameObject);
			}
		}
		return rooms;
	}

	/// <summary>
	/// Divides x and z by 24 and rounds, dropping y. For example, (47, 3, -13) gives (2, 0, -1).
	/// Exact halves round to even, so x 12 gives 0 and x 36 gives 2.
	/// </summary>
	static Vector3 Cell(Vector3 p) {
		return new Vector3((float)System.Math.Round(p.x / 24), 0, (float)System.Math.Round(p.z / 24));
	}

	// Stands the player in this floor's exit elevator until the room has switched on and five
	// seconds have passed.
	static void RideTheElevator() {
		// The predicate relies on a Transform converting to bool, so this picks the first room
		// that has an Elevator child.
		GameObject boss = Rooms().Find(r => r.transform.FindChild("Elevator"));
		Transform elevator = boss.transform.FindChild("Elevator");
		Player.transform.position = elevator.position + new Vector3(0.5f, 1.01f, 0);
		// One frame at a time, until the elevator's room has switched on.
		while (!elevator.gameObject.activeInHierarchy) {
			Play.Frames(1);
		}
		// A destroyed GameObject tests false, so the assert checks that the first room of the old
		// floor is still there at 4.5 seconds. The last wait then passes the five-second mark.
		GameObject floor = Rooms()[0];
		Do("wait 4.5");
		Assert.True(floor);
		Do("wait 1");
	}

	[Fact]
	public void TheFloorIsAChainOfRoomsWithItsDeadEndsShut() {
		// Eight seeds, each starting the program afresh before entering.
		for (int seed = 0; seed < 8; seed++) {
			Play.Start();
			Enter(seed);
			List<GameObject> rooms = Rooms();
			Assert.Equal(5, rooms.Count);
			// The origin stands for the spawn room. Each room must take a new cell and share an
			// edge with one listed before it. A diagonal neighbour is about 1.41 away and fails
			// the exact test for 1.
			HashSet<Vector3> cells = new HashSet<Vector3> { Vector3.zero };
			foreach (GameObject room in rooms) {
				Vector3 cell = Cell(room.transform.position);
				Assert.True(cells.Add(cell), "two rooms in one cell");
				Assert.Contains(cells, c => (c - cell).magnitude == 1);
			}
			Assert.EndsWith("'s Hall(Clone)", rooms[4].name);
			foreach (Transform doorway in GameObject.Find("Spawn Room").GetComponent<roomData>().doorways) {
				// Half a cell out through the doorway, to see whether a room lies there.
				bool leads = cells.Contains(Cell(doorway.position + doorway.forward * 12));
				// Casts 2 units from just behind the doorway at 1 unit up, so a hit means the
				// opening is blocked.
				bool shut = Physics.Raycast(doorway.position + Vector3.up - doorway.forward, doorway.forward, 2);
				// A doorway must be open exactly when it leads to a room.
				Assert.NotEqual(leads, shut);
			}
		}
	}

	[Fact]
	public void FarRoomsSwitchOff() {
		GameObject far = null;
		// Tries seeds until some room with Contents lies more than 60 units from the origin.
		for (int seed = 0; far == null; seed++) {
			Play.Start();
			Enter(seed);
			far = Rooms().Find(r => r.transform.position.magnitude > 60 && r.transform.FindChild("Contents"));
		}
		Quiet();
		Transform contents = far.transform.FindChild("Contents");
		Do("wait 1.2");
		// While the player is far away, the room's contents are off but its wall stays on.
		Assert.False(contents.GetChild(0).gameObject.activeSelf);
		Assert.True(far.transform.FindChild("Wall").gameObject.activeSelf);
		Player.transform.position = far.transform.position + new Vector3(0, 1.01f, 0);
		Do("wait 1.2");
		Assert.True(contents.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void FiveSecondsInTheExitElevatorBringTheNextFloorAndTheLastRollsTheCredits() {
		// The large armour keeps enemies from ending the run during the rides.
		Enter();
		Health.armor = 100000;
		GameObject spawnRoom = GameObject.Find("Spawn Room");
		Vector3 inside = new Vector3(0.5f, 1.01f, 0);
		RideTheElevator();
		Assert.Null(GameObject.Find("Khan's Hall(Clone)"));
		Assert.NotNull(GameObject.Find("Hanz's Hall(Clone)"));
		Assert.Equal(5, Rooms().Count);
		Transform elevator = GameObject.Find("Spawn Elevator").transform;
		Assert.Equal(spawnRoom.transform, elevator.parent);
		// The new floor's elevator stands under the spawn room at (0, 0, -8). The player is placed
		// at the same offset RideTheElevator uses.
		Assert.Equal(new Vector3(0, 0, -8), elevator.position);
		Assert.True(Vector3.Distance(elevator.position + inside, Player.transform.position) < 0.02f);
		Assert.True(spawnRoom.GetComponent<roomData>().spawnedDoors);
		// Three more rides bring the fifth floor, whose hall is checked next.
		for (int floor = 2; floor < 5; floor++) {
			RideTheElevator();
		}
		Assert.NotNull(GameObject.Find("Skully's Hall(Clone)"));
		Assert.Null(GameObject.Find("Credits(Clone)"));
		// Riding from the last floor brings the credits instead of another floor, and Skully's
		// hall stays.
		RideTheElevator();
		Transform roll = GameObject.Find("Credits(Clone)").transform.GetChild(0);
		float start = roll.localPosition.y;
		Do("wait 1");
		// The roll rises 1.5 units in a second, checked to one decimal place.
		Assert.Equal(start + 1.5f, roll.localPosition.y, 1);
		Assert.NotNull(GameObject.Find("Skully's Hall(Clone)"));
		Assert.Equal(1, Count("Credits(Clone)"));
	}

	[Fact]
	public void ASpawnerPutsItsEnemyAwayWhenThePlayerIsFarAndNeverReplacesADeadOne() {
		// A spawner in a room far from the start, whose enemy has not come out.
		enemySpawner spawner = null;
		// Up to 20 seeds, for a spawner in a room with Contents more than 50 units from the
		// player.
		for (int seed = 0; spawner == null && seed < 20; seed++) {
			Play.Start();
			Enter(seed);
			spawner = Find<enemySpawner>(s => s.transform.parent.FindChild("Contents") && Vector3.Distance(s.transform.position, Player.transform.position) > 50);
		}
		Quiet();
		// Quiet switched every spawner off, so this one is switched back on.
		spawner.gameObject.SetActive(true);
		string name = spawner.character.name + "(Clone)";
		Vector3 at = spawner.transform.position;
		// At 60 units away nothing comes out. At 30 units an enemy appears within 0.6 seconds.
		Player.transform.position = at + new Vector3(0, 1, 60);
		Do("wait 1.2");
		Assert.Null(GameObject.Find(name));
		Player.transform.position = at + new Vector3(0, 1, 30);
		Do("wait 0.6");
		GameObject enemy = GameObject.Find(name);
		Assert.NotNull(enemy);
		// Far away, the room's contents switch off, but its spawner still puts the enemy away.
		Player.transform.position = at + new Vector3(0, 1, 100);
		Do("wait 1.2");
		Assert.False(enemy.activeSelf);
		Assert.False(spawner.transform.parent.FindChild("Contents").GetChild(0).gameObject.activeSelf);
		Player.transform.position = at + new Vector3(0, 1, 10);
		Do("wait 0.6");
		Assert.True(enemy.activeSelf);
		// Setting health to zero kills the enemy. Leaving and coming back must not bring a new
		// one.
		enemy.GetComponent<health>().currentHealth = 0;
		Player.transform.position = at + new Vector3(0, 1, 100);
		Do("wait 0.6");
		Player.transform.position = at + new Vector3(0, 1, 10);
		Do("wait 0.6");
		Assert.Null(GameObject.Find(name));
	}

	[Fact]
	public void MusicNeverPlaysTheSameSongTwiceInARow() {
		// Runs on the menu scene the constructor started. Each round stops the song, and half a
		// second later a different clip must be playing.
		AudioSource music = GameObject.Find("Music Player").audio;
		for (int i = 0; i < 30; i++) {
			AudioClip last = music.clip;
			music.Stop();
			Do("wait 0.5");
			Assert.True(music.isPlaying);
			Assert.NotEqual(last, music.clip);
		}
	}

	[Fact]
	public void TheShadowFollowsThePlayerOnTheGround() {
		Enter();
		// Strafing and jumping check the shadow while the player is in the air. It stays under the
		// player in x and z, at a height of 0.01.
		Do("axis Strafe left/right 1", "wait 0.5", "press Jump", "wait 0.1");
		Transform shadow = GameObject.Find("Shadow").transform;
		Assert.Equal(Player.transform.position.x, shadow.position.x, 3);
		Assert.Equal(Player.transform.position.z, shadow.position.z, 3);
		Assert.Equal(0.01f, shadow.position.y);
	}
}
