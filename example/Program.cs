// Plays the part of the Unity player: registers the two scenes with the engine stand-in, loads
// "Menu", reads typed commands (from the keyboard or a file) and runs frames in between.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Play {
	/// <summary>
	/// Numbers are parsed and printed the same way whatever the machine's locale, so "0.5" always
	/// reads as one half.
	/// </summary>
	static readonly CultureInfo inv = CultureInfo.InvariantCulture;
	/// <summary>
	/// Only the quit command sets this. Over also becomes true once the engine starts quitting.
	/// </summary>
	static bool ended;

	public static bool Over { get { return ended || Engine.quitting; } }

	/// <summary>
	/// Scenes must be registered before LoadScene. Input and timeScale are reset so that a second
	/// Start begins clean. One frame runs so the menu scene is live before the first command.
	/// </summary>
	public static void Start() {
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.RegisterScene("Floor 1", FloorScene.Build);
		Input.Reset();
		Time.timeScale = 1;
		ended = false;
		Engine.LoadScene("Menu");
		Frames(1);
	}

	public static void Frames(int count) {
		// Stops early once the engine quits, even partway through a wait.
		for (int i = 0; i < count && !Engine.quitting; i++) {
			Engine.Frame();
		}
	}

	// Runs one command and returns what it prints.
	public static string Do(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return "";
		}
		// rest is everything after the command word, with inner spaces kept. For example, "axis
		// Mouse X 0.5" gives rest "Mouse X 0.5".
		string rest = line.Trim().Substring(words[0].Length).Trim();
		float number;
		switch (words[0]) {
		case "wait":
			if (!Number(rest, out number)) return "wait needs a number of seconds\n";
			// Assumes 60 frames a second. "wait 0.5" runs 30 frames, "wait 0.008" rounds to 0
			// frames, and a negative wait runs none.
			Frames((int)Math.Round(number * 60));
			return "";
		case "press":
			// A press spans two frames, one with the button down and one with it up, so scripts
			// can see both edges.
			Input.SetButton(rest, true);
			Frames(1);
			Input.SetButton(rest, false);
			Frames(1);
			return "";
		case "hold":
		case "release":
			// Unlike press, hold and release leave the button in its new state.
			Input.SetButton(rest, words[0] == "hold");
			Frames(1);
			return "";
		case "axis":
			// The value follows the last space, so axis names may contain spaces. "Mouse X 0.5"
			// splits into "Mouse X" and 0.5.
			int cut = rest.LastIndexOf(' ');
			if (cut < 0 || !Number(rest.Substring(cut + 1), out number)) return "axis needs a name and a value\n";
			Input.SetAxis(rest.Substring(0, cut), number);
			Frames(1);
			return "";
		case "mouse":
			float y;
			if (words.Length < 3 || !Number(words[1], out number) || !Number(words[2], out y)) return "mouse needs X and Y\n";
			Input.mousePosition = new Vector3(number, y, 0);
			Frames(1);
			return "";
		case "click":
			Input.SetMouseButton(0, true);
			Frames(1);
			Input.SetMouseButton(0, false);
			Frames(1);
			return "";
		case "drag":
			if (!Number(rest, out number)) return "drag needs a distance\n";
			Input.SetMouseButton(0, true);
			Frames(1);
			// The distance is spread over five frames. For example, "drag 10" moves 2 per frame,
			// and with the press and release frames the drag takes 7 frames in all.
			for (int i = 0; i < 5; i++) {
				Input.SetAxis("Mouse X", number / 5);
				Frames(1);
			}
			Input.SetAxis("Mouse X", 0);
			Input.SetMouseButton(0, false);
			Frames(1);
			return "";
		case "face":
			return Face(rest);
		case "seed":
			if (!Number(rest, out number)) return "seed needs a number\n";
			// The cast truncates, so "seed 3.9" seeds with 3.
			UnityEngine.Random.seed = (int)number;
			return "";
		case "show":
			return Show();
		case "quit":
			ended = true;
			return "";
		}
		return "unknown command: " + words[0] + " (wait, press, hold, release, axis, mouse, click, drag, face, seed, show, quit)\n";
	}

	static bool Number(string text, out float value) {
		return float.TryParse(text, NumberStyles.Float, inv, out value);
	}

	// Turns the player's view to the nearest active object of that name, as a hand on the mouse would.
	static string Face(string name) {
		GameObject player = GameObject.Find("Player");
		GameObject target = Nearest(name);
		if (player == null || target == null) {
			return "nothing named " + name + " to face\n";
		}
		controls c = player.GetComponent<controls>();
		// The direction is measured from the camera, which is 0.7 above the player's origin, so
		// the view points at the target itself.
		Vector3 d = target.transform.position - GameObject.Find("MainCamera").transform.position;
		// Yaw comes from x against z: a target straight ahead on +z gives 0, and one on +x gives
		// 90. Pitch is the angle of the height over the horizontal distance.
		c.rotationX = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
		c.rotationY = (float)(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
		// The first frame turns the view; the second sees what lies in it.
		Frames(2);
		return "";
	}

	static GameObject Nearest(string name) {
		GameObject player = GameObject.Find("Player");
		GameObject best = null;
		foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			// Distances are measured from the player. On a tie the object found first is kept.
			if (go.name == name && (best == null || Vector3.Distance(go.transform.position, player.transform.position) < Vector3.Distance(best.transform.position, player.transform.position))) {
				best = go;
			}
		}
		return best;
	}

	public static string Show() {
		StringBuilder s = new StringBuilder();
		// "frozen" is reported when timeScale is 0 or less.
		s.AppendFormat(inv, "scene {0}, time {1}\n", Application.loadedLevelName, Time.timeScale > 0 ? "runs" : "frozen");
		GameObject menu = GameObject.Find("Menu");
		if (menu != null && menu.camera.enabled) {
			foreach (BoxCollider item in (BoxCollider[])UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider))) {
				// Menu items are the colliders whose grandparent is the Menu object, which means
				// the panel's children. Their positions are printed as whole screen pixels.
				if (item.transform.parent != null && item.transform.parent.parent == menu.transform) {
					Vector3 p = menu.camera.WorldToScreenPoint(item.transform.position);
					s.AppendFormat(inv, "menu item \"{0}\" at {1:0} {2:0}\n", item.name, p.x, p.y);
				}
			}
		}
		foreach (TextMesh t in (TextMesh[])UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))) {
			s.AppendFormat(inv, "text {0}: {1}\n", t.name, t.text);
		}
		foreach (string label in GUI.labels) {
			if (!string.IsNullOrEmpty(label)) {
				s.Append("label: " + label + "\n");
			}
		}
		GameObject boss = GameObject.Find("Boss Health");
		// Shown only while the bar's renderer is enabled. The width is read from the Boss Health
		// object's own x scale.
		if (boss != null && boss.GetComponent<bossHealth>().bar.renderer.enabled) {
			s.AppendFormat(inv, "boss bar width {0:0.0000}\n", boss.transform.localScale.x);
		}
		GameObject player = GameObject.Find("Player");
		if (player != null) {
			controls c = player.GetComponent<controls>();
			health h = player.GetComponent<health>();
			s.AppendFormat(inv, "player at {0}, gun {1}, health {2:0.##}/{3:0.##}, armour {4:0.##}\n", player.transform.position, c.myGun, h.currentHealth, h.maxHealth, h.armor);
			foreach (GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
				float distance = Vector3.Distance(go.transform.position, player.transform.position);
				// Lists characters with health, item pickups, and objects tagged "Item" or "Gun"
				// within 40 units, leaving out the player.
				bool shown = go.GetComponent<health>() || go.GetComponent<itemPickup>() || go.tag == "Item" || go.tag == "Gun";
				if (go != player && shown && distance <= 40) {
					s.AppendFormat(inv, "near: {0} at {1:0.0}{2}\n", go.name, distance, go.GetComponent<health>() ? string.Format(inv, " (health {0:0.##})", go.GetComponent<health>().currentHealth) : "");
				}
			}
		}
		return s.ToString();
	}
}

static class Program {
	static void Main() {
		Play.Start();
		Console.WriteLine("The dungeon shooter, in text. Commands: wait S, press/hold/release NAME, axis NAME VALUE, mouse X Y, click, drag DX, face NAME, seed N, show, quit.");
		string line;
		// The loop ends on quit, on the engine quitting, or when input runs out.
		while (!Play.Over && (line = Console.ReadLine()) != null) {
			Console.Write(Play.Do(line));
		}
	}
}
