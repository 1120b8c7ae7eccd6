// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

public class Object {
	string objectName = "";
	internal bool destroyed;

	public virtual string name { get { return objectName; } set { objectName = value; } }

	// A destroyed object counts as null, as in Unity.
	static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
	public static implicit operator bool(Object o) { return !IsNull(o); }
	public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && IsNull(this); }
	public override int GetHashCode() { return base.GetHashCode(); }
	/// <summary>
	/// Gives the bare name; Unity's Object.ToString adds the type in brackets after the name.
	/// </summary>
	public override string ToString() { return name; }

	public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
	public static void Destroy(Object obj) { Engine.Destroy(obj); }
	public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
	public static Object[] FindObjectsOfType(Type type) { return Engine.FindAll(type); }
	public static Object[] FindSceneObjectsOfType(Type type) { return Engine.FindAll(type); }
}

public sealed class GameObject : Object {
	internal readonly List<Component> components = new List<Component>();
	internal bool asset;
	internal bool dying;
	bool active = true;
	public string tag = "Untagged";
	public Transform transform { get; private set; }

	public GameObject(string name) {
		this.name = name;
		transform = new Transform();
		transform.gameObject = this;
		components.Add(transform);
		Engine.objects.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public bool activeSelf { get { return active; } }
	// Prefabs are kept outside the scene: neither they nor their children run.
	public bool activeInHierarchy {
		get {
			if (!active || destroyed) {
				return false;
			}
			Transform p = transform.parent;
			return p == null ? !asset : p.gameObject.activeInHierarchy;
		}
	}
	public void SetActive(bool value) { active = value; }

	// Finds an active object of the scene by name.
	public static GameObject Find(string name) {
		// Only the whole name is compared, whereas Unity's GameObject.Find also takes a
		// slash-separated path down the hierarchy.
		foreach (GameObject go in Engine.objects) {
			if (go.name == name && go.activeInHierarchy) {
				return go;
			}
		}
		return null;
	}

	public T AddComponent<T>() where T : Component {
		T c = (T)Activator.CreateInstance(typeof(T));
		c.gameObject = this;
		Engine.Attach(c);
		return c;
	}

	public T GetComponent<T>() where T : Component {
		foreach (Component c in components) {
			if (c is T && !c.destroyed) {
				return (T)c;
			}
		}
		return null;
	}

	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public Light light { get { return GetComponent<Light>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public Animation animation { get { return gameObject.animation; } }
	public Light light { get { return gameObject.light; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Camera camera { get { return gameObject.camera; } }

	// Engine parts copy their whole state; a script copies its public fields, as Unity copies what it
	// serializes, and its other fields start as a new script's do.
	internal Component CopyFields() {
		if (!(this is MonoBehaviour)) {
			return (Component)MemberwiseClone();
		}
		Component copy = (Component)Activator.CreateInstance(GetType());
		foreach (System.Reflection.FieldInfo f in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public)) {
			f.SetValue(copy, f.GetValue(this));
		}
		return copy;
	}
	// A copy made by Instantiate gets its own state where a plain field copy would share it.
	internal virtual void Copied() { }
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	internal override void Copied() { started = false; }

	public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
}

public class WaitForEndOfFrame { }

public class Transform : Component, IEnumerable {
	Transform parentTransform;
	internal readonly List<Transform> children = new List<Transform>();
	Vector3 ownPosition;
	Quaternion ownRotation = Quaternion.identity;
	Vector3 ownScale = Vector3.one;
	// World values are worked out again only after this transform or a parent has changed; each
	// change counts up the stamp, so that a collider can tell that its bounds still hold.
	internal bool changed = true;
	internal int stamp;
	Vector3 worldPosition;
	Quaternion worldRotation;
	Vector3 worldScale;

	internal Transform() { }

	public Vector3 localPosition { get { return ownPosition; } set { ownPosition = value; Changed(); } }
	public Quaternion localRotation { get { return ownRotation; } set { ownRotation = value; Changed(); } }
	public Vector3 localScale { get { return ownScale; } set { ownScale = value; Changed(); } }

	// A changed transform's children have changed too.
	void Changed() {
		if (!changed) {
			changed = true;
			stamp++;
			foreach (Transform child in children) {
				child.Changed();
			}
		}
	}

	void Refresh() {
		if (!changed) {
			return;
		}
		if (parentTransform == null) {
			worldPosition = ownPosition;
			worldRotation = ownRotation;
			worldScale = ownScale;
		} else {
			parentTransform.Refresh();
			worldScale = Vector3.Scale(parentTransform.worldScale, ownScale);
			worldRotation = parentTransform.worldRotation * ownRotation;
			worldPosition = parentTransform.TransformPoint(ownPosition);
		}
		changed = false;
	}

	// Setting the parent keeps the world position and rotation.
	public Transform parent {
		get { return parentTransform; }
		set {
			Vector3 p = position;
			Quaternion r = rotation;
			SetParent(value);
			position = p;
			rotation = r;
		}
	}

	internal void SetParent(Transform value) {
		if (parentTransform != null) {
			parentTransform.children.Remove(this);
		}
		parentTransform = value;
		if (value != null) {
			value.children.Add(this);
		}
		changed = false;
		Changed();
	}

	public Vector3 position {
		get { Refresh(); return worldPosition; }
		set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
	}

	public Quaternion rotation {
		get { Refresh(); return worldRotation; }
		set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
	}

	public Vector3 lossyScale { get { Refresh(); return worldScale; } }

	public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
	public Vector3 right { get { return rotation * Vector3.right; } }
	public Vector3 up { get { return rotation * Vector3.up; } }

	public Vector3 TransformPoint(Vector3 p) { Refresh(); return worldPosition + worldRotation * Vector3.Scale(worldScale, p); }
	public Vector3 InverseTransformPoint(Vector3 p) {
		Vector3 local = Quaternion.Inverse(rotation) * (p - position);
		Vector3 s = lossyScale;
		return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
	}
	public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
	public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }

	// A direct child by name, active or not.
	public Transform FindChild(string name) {
		// Only the exact name of a direct child matches here, whereas Unity's Transform.Find also
		// follows a slash-separated path to deeper children.
		foreach (Transform child in children) {
			if (child.name == name) {
				return child;
			}
		}
		return null;
	}
	public Transform GetChild(int index) { return children[index]; }
	public int childCount { get { return children.Count; } }
	public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
}
}
