// Helpers for the scene builders: objects, colliders and prefabs with blank placeholder art.
using UnityEngine;

static class Build {
	/// <summary>
	/// Sets the parent before the local position and rotation, so x, y and z are measured from the
	/// parent. With a null parent they are world coordinates.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	public static GameObject Prefab(string name, string tag = "Untagged") {
		// The tag is set after the engine hands back the object. Objects made here without a tag
		// argument end up "Untagged".
		GameObject go = Engine.Prefab(name);
		go.tag = tag;
		return go;
	}

	// A pickup that is taken by walking into it.
	public static GameObject Pickup(string name, float size) {
		GameObject go = Prefab(name);
		// A trigger cube of the given size on each side, so touching it reports a trigger contact
		// and does not block movement.
		Box(go, size, size, size, true);
		Shape(go);
		return go;
	}

	/// <summary>
	/// Only the vertical center is offset. For example, a height of 6 with centerY 3 spans from the
	/// object's origin up to 6, so the box stands on the floor.
	/// </summary>
	public static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false, float centerY = 0) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.center = new Vector3(0, centerY, 0);
		box.isTrigger = trigger;
		return box;
	}

	public static SphereCollider Sphere(GameObject go, float radius, bool trigger = false) {
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return sphere;
	}

	public static Renderer Shape(GameObject go) {
		Renderer r = go.AddComponent<Renderer>();
		r.material = new Material("blank");
		return r;
	}

	public static TextMesh Text(GameObject go, string text) {
		TextMesh t = go.AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	public static Rigidbody Body(GameObject go, bool gravity) {
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.useGravity = gravity;
		return body;
	}

	public static CharacterController Controller(GameObject go, float radius, float height) {
		CharacterController c = go.AddComponent<CharacterController>();
		c.radius = radius;
		c.height = height;
		return c;
	}

	/// <summary>
	/// Arguments alternate as a name and then a length, for example ("open", 1f, "close", 1f) adds
	/// two clips. The count must be even, and each length must be a float, because an int would
	/// fail the cast.
	/// </summary>
	public static Animation Clips(GameObject go, params object[] namesAndLengths) {
		Animation a = go.AddComponent<Animation>();
		for (int i = 0; i < namesAndLengths.Length; i += 2) {
			a.AddClip((string)namesAndLengths[i], (float)namesAndLengths[i + 1]);
		}
		return a;
	}

	public static AudioSource Source(GameObject go, AudioClip clip = null) {
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = clip;
		return s;
	}

	/// <summary>
	/// Clips default to half a unit of length when none is given.
	/// </summary>
	public static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }
}
