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
		components.Add(c);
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

	internal Component CopyFields() { return (Component)MemberwiseClone(); }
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
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;

	internal Transform() { }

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
	}

	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
		set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
	}

	public Quaternion rotation {
		get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
		set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
	}

	public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

	public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
	public Vector3 right { get { return rotation * Vector3.right; } }
	public Vector3 up { get { return rotation * Vector3.up; } }

	public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
	public Vector3 InverseTransformPoint(Vector3 p) {
		Vector3 local = Quaternion.Inverse(rotation) * (p - position);
		Vector3 s = lossyScale;
		return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
	}
	public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
	public Vector3 TransformDirection(float x, float y, float z) { return rotation * new Vector3(x, y, z); }

	// A direct child by name, active or not.
	public Transform FindChild(string name) {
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
