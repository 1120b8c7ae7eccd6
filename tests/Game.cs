// Starts the example's scenes for each test, with the options in a file of the test's own.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game : IDisposable {
	protected Game() {
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Engine.errors.Clear();
		Play.Start();
	}

	public void Dispose() {
		File.Delete(PlayerPrefs.path);
		Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors));
	}

	protected static string Do(params string[] lines) {
		string output = "";
		foreach (string line in lines) {
			output += Play.Do(line);
		}
		return output;
	}

	// Clicks the menu item of that name where show says it is.
	protected static void Click(string item) {
		string show = Play.Show(), prefix = "menu item \"" + item + "\" at ";
		int at = show.IndexOf(prefix);
		Assert.True(at >= 0, item + " is not on the screen:\n" + show);
		string[] point = show.Substring(at + prefix.Length).Split('\n')[0].Split(' ');
		Do("mouse " + point[0] + " " + point[1], "click");
	}

	// Drags a knob of the options by DX along "Mouse X".
	protected static void Drag(string item, float dx) {
		string show = Play.Show(), prefix = "menu item \"" + item + "\" at ";
		string[] point = show.Substring(show.IndexOf(prefix) + prefix.Length).Split('\n')[0].Split(' ');
		Do("mouse " + point[0] + " " + point[1], "drag " + dx.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	// Plays from the main menu into Floor 1 with a seed.
	protected static void Enter(int seed = 1) {
		Do("seed " + seed);
		Click("1 Play");
		Do("wait 0.1");
		Assert.Equal("Floor 1", Application.loadedLevelName);
	}

	// Restarts until the player starts with that gun, as a player would.
	protected static void EnterWith(string gun) {
		for (int seed = 0; ; seed++) {
			Play.Start();
			Enter(seed);
			if (Controls.myGun == gun) {
				return;
			}
		}
	}

	// Stands the player on the floor a distance beside a thing, on a side with nothing between,
	// looking at it.
	protected static void Approach(GameObject target, float distance) {
		Vector3 p = target.transform.position;
		foreach (Vector3 side in new[] { Vector3.right, -Vector3.right, Vector3.forward, -Vector3.forward }) {
			if (!Physics.Raycast(p, side, distance + 1)) {
				Player.transform.position = new Vector3(p.x, 1.01f, p.z) + side * distance;
				break;
			}
		}
		Play.Do("face " + target.name);
	}

	// Keeps the enemies in: for the tests of rules that a stray shot would upset.
	protected static void Quiet() {
		foreach (enemySpawner s in (enemySpawner[])UnityEngine.Object.FindObjectsOfType(typeof(enemySpawner))) {
			s.gameObject.SetActive(false);
		}
		foreach (health h in (health[])UnityEngine.Object.FindObjectsOfType(typeof(health))) {
			if (h.gameObject != Player) {
				UnityEngine.Object.Destroy(h.gameObject);
			}
		}
		Play.Frames(1);
	}

	protected static int Count(string name) {
		int n = 0;
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			if (go.name == name) {
				n++;
			}
		}
		return n;
	}

	// Holds Fire for a time and counts the shots of that name that it made.
	protected static int Fired(string name, float seconds) {
		System.Collections.Generic.HashSet<GameObject> seen = new System.Collections.Generic.HashSet<GameObject>();
		Play.Do("hold Fire");
		for (int i = 0; i < seconds * 60; i++) {
			foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
				if (go.name == name) {
					seen.Add(go);
				}
			}
			Play.Frames(1);
		}
		Play.Do("release Fire");
		return seen.Count;
	}

	// Walks the player up to the spawner of that enemy and waits for it to come out.
	protected static GameObject Meet(string enemy, float distance = 10) {
		enemySpawner spawner = Find<enemySpawner>(s => s.character.name == enemy);
		Player.transform.position = spawner.transform.position + new Vector3(0, 1, -distance);
		Play.Do("wait 0.6");
		return GameObject.Find(enemy + "(Clone)");
	}

	protected static GameObject Player { get { return GameObject.Find("Player"); } }
	protected static controls Controls { get { return Player.GetComponent<controls>(); } }
	protected static health Health { get { return Player.GetComponent<health>(); } }

	protected static T Find<T>(Func<T, bool> where = null) where T : Component {
		foreach (T t in (T[])UnityEngine.Object.FindObjectsOfType(typeof(T))) {
			if (where == null || where(t)) {
				return t;
			}
		}
		return null;
	}
}
