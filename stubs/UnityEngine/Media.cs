// Stand-in for the Unity engine: animation, sound, lights, renderers, cameras, text and textures,
// with no device behind them: nothing is drawn or heard, but their state is kept as Unity keeps it.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

public class AnimationState {
	public string name;
	public float time;
	public float speed = 1;
	public float length;
	public WrapMode wrapMode;
	internal bool playing;
}

public class Animation : Behaviour {
	List<AnimationState> states = new List<AnimationState>();

	internal override void Copied() {
		List<AnimationState> own = new List<AnimationState>();
		foreach (AnimationState s in states) {
			own.Add(new AnimationState { name = s.name, time = s.time, speed = s.speed, length = s.length, wrapMode = s.wrapMode, playing = s.playing });
		}
		states = own;
	}

	// The scene gives each clip its name and length; the first is the one Play() plays.
	public void AddClip(string name, float length) { states.Add(new AnimationState { name = name, length = length }); }

	public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
	public bool isPlaying { get { return states.Exists(s => s.playing); } }
	public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.playing; }

	public bool Play() { return states.Count > 0 && Play(states[0].name); }

	// Stops the others; a clip already playing goes on from where it is.
	public bool Play(string name) {
		AnimationState state = this[name];
		if (state == null) {
			return false;
		}
		foreach (AnimationState s in states) {
			if (s != state) {
				Stop(s);
			}
		}
		state.playing = true;
		return true;
	}

	public void CrossFade(string name) { Play(name); }
	public void Stop() { states.ForEach(Stop); }
	public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }
	static void Stop(AnimationState s) { s.playing = false; s.time = 0; }

	internal static void Step() {
		foreach (Animation a in (Animation[])Engine.FindAll(typeof(Animation))) {
			if (!a.enabled) {
				continue;
			}
			foreach (AnimationState s in a.states) {
				if (!s.playing) {
					continue;
				}
				s.time += Time.deltaTime * s.speed;
				if (s.wrapMode == WrapMode.Loop) {
					if (s.length > 0) {
						s.time = ((s.time % s.length) + s.length) % s.length;
					}
				} else if (s.time > s.length || s.time < 0) {
					Stop(s);
				}
			}
		}
	}
}

public class AudioClip : Object {
	public float length;
	public AudioClip(string name, float length) { this.name = name; this.length = length; }
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float volume = 1;
	public float pitch = 1;
	public bool ignoreListenerVolume;
	bool playing;
	float startedAt;

	// Sound runs in real time, whatever the time scale.
	public bool isPlaying { get { return playing && clip != null && Time.realtimeSinceStartup - startedAt < clip.length / pitch; } }
	public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
	public void Stop() { playing = false; }
	public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
	public void PlayOneShot(AudioClip clip, float volumeScale) { }
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
}

public static class AudioListener {
	// The master volume.
	public static float volume = 1;
}

public class Light : Behaviour {
	public float intensity = 1;
	public float range = 10;
}

public class Material : Object {
	public Material(string name) { this.name = name; }
}

public class Renderer : Component {
	public bool enabled = true;
	public Material material;
}

public class TextMesh : Component {
	public string text = "";
}

public class Texture : Object {
	public int width;
	public int height;
}

public class Texture2D : Texture {
	public Texture2D(int width, int height) { this.width = width; this.height = height; }
	public bool Resize(int width, int height) { this.width = width; this.height = height; return true; }
	// No renderer draws the screen, so there is nothing to copy.
	public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
	public void Apply() { }
}

public class Camera : Behaviour {
	public float fieldOfView = 60;

	float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
	float Aspect { get { return (float)Screen.width / Screen.height; } }

	public Ray ScreenPointToRay(Vector3 point) {
		float x = (point.x / Screen.width * 2 - 1) * TanHalf * Aspect;
		float y = (point.y / Screen.height * 2 - 1) * TanHalf;
		return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
	}

	public Vector3 WorldToScreenPoint(Vector3 point) {
		Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
		return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (p.y / (p.z * TanHalf) + 1) / 2 * Screen.height, p.z);
	}
}

public static class QualitySettings {
	public static float shadowDistance = 32;
}

public static class Screen {
	public static int width = 1280;
	public static int height = 720;
	public static bool lockCursor;
}

// What OnGUI drew this frame, kept until the next frame's OnGUI.
public static class GUI {
	public static readonly List<string> labels = new List<string>();
	public static readonly List<Texture> textures = new List<Texture>();

	internal static void Clear() { labels.Clear(); textures.Clear(); }
	public static void Label(Rect position, string text) { labels.Add(text); }
	public static void DrawTexture(Rect position, Texture image) { textures.Add(image); }
}

public static class Debug {
	public static void Log(object message) { Console.Error.WriteLine(message); }
}
}
