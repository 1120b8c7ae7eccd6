// Stand-in for the Unity engine: the input state, which the start program sets, and PlayerPrefs,
// kept in a plain file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

public static class Input {
	static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
	public static Vector3 mousePosition;

	public static bool GetButton(string name) { return held.Contains(name); }
	public static bool GetButtonDown(string name) { return down.Contains(name); }
	public static bool GetButtonUp(string name) { return up.Contains(name); }
	public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
	public static bool GetMouseButton(int button) { return GetButton("mouse " + button); }
	public static bool GetMouseButtonDown(int button) { return GetButtonDown("mouse " + button); }
	public static bool GetMouseButtonUp(int button) { return GetButtonUp("mouse " + button); }

	// Down and Up hold for the one frame that follows the change.
	public static void SetButton(string name, bool pressed) {
		if (pressed && held.Add(name)) {
			down.Add(name);
		} else if (!pressed && held.Remove(name)) {
			up.Add(name);
		}
	}
	public static void SetMouseButton(int button, bool pressed) { SetButton("mouse " + button, pressed); }
	public static void SetAxis(string name, float value) { axes[name] = value; }

	public static void Reset() {
		held.Clear();
		axes.Clear();
		EndFrame();
	}

	internal static void EndFrame() {
		down.Clear();
		up.Clear();
	}
}

public static class PlayerPrefs {
	// Where the values are kept; a test may point it at a file of its own.
	public static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "dungeon-shooter", "playerprefs.txt");
	static Dictionary<string, string> values;
	static string loadedFrom;

	static Dictionary<string, string> Values() {
		if (values == null || loadedFrom != path) {
			values = new Dictionary<string, string>();
			loadedFrom = path;
			if (File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					string[] parts = line.Split('\t');
					if (parts.Length == 2) {
						values[parts[0]] = parts[1];
					}
				}
			}
		}
		return values;
	}

	// Ints are kept as "i:N" and floats as "f:N", so that a key read as the other type gives the default.
	static string Get(string key, string type) {
		string v;
		return Values().TryGetValue(key, out v) && v.StartsWith(type) ? v.Substring(2) : null;
	}

	public static int GetInt(string key, int defaultValue) {
		string v = Get(key, "i:");
		return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
	}
	public static float GetFloat(string key, float defaultValue) {
		string v = Get(key, "f:");
		return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
	}
	public static void SetInt(string key, int value) { Values()[key] = "i:" + value.ToString(CultureInfo.InvariantCulture); }
	public static void SetFloat(string key, float value) { Values()[key] = "f:" + value.ToString("R", CultureInfo.InvariantCulture); }

	public static void Save() {
		Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, string> pair in Values()) {
			lines.Add(pair.Key + "\t" + pair.Value);
		}
		File.WriteAllLines(path, lines);
	}
}
}
