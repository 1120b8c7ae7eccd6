// Stand-in for the Unity engine: plain axis-aligned physics. Colliders are boxes, spheres and
// upright capsules; rigidbodies and character controllers stop against solid colliders, and
// triggers send their messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {

public struct RaycastHit {
	public Collider collider;
	public Vector3 point;
	public float distance;
}

public class Collision {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
}

public abstract class Collider : Component {
	public bool isTrigger;
	public bool enabled = true;

	internal abstract void Bounds(out Vector3 min, out Vector3 max);
	internal abstract bool Contains(Vector3 p);
	// The distance along a unit ray to where it enters, or a negative number.
	internal abstract float Enter(Vector3 origin, Vector3 direction);
	internal abstract float DistanceTo(Vector3 p);

	internal bool Live { get { return enabled && !destroyed && !gameObject.dying && gameObject.activeInHierarchy; } }

	internal bool Overlaps(Collider other) {
		Vector3 a, b, c, d;
		Bounds(out a, out b);
		other.Bounds(out c, out d);
		return !Physics.Apart(a, b, c, d);
	}

	internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	internal static float Max(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }
}

public class BoxCollider : Collider {
	public Vector3 center;
	public Vector3 size = Vector3.one;

	Vector3 lastMin, lastMax, lastSize, lastCenter;
	int lastStamp = -1;

	internal override void Copied() { lastStamp = -1; }

	// Kept while the transform, the size and the centre stay as they were.
	internal override void Bounds(out Vector3 min, out Vector3 max) {
		Transform t = transform;
		if (t.changed || t.stamp != lastStamp || size != lastSize || center != lastCenter) {
			Measure(out lastMin, out lastMax);
			lastStamp = t.stamp;
			lastSize = size;
			lastCenter = center;
		}
		min = lastMin;
		max = lastMax;
	}

	void Measure(out Vector3 min, out Vector3 max) {
		// The box turned with its object, and the axis-aligned box around that.
		Vector3 c = transform.TransformPoint(center);
		Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
		Quaternion r = transform.rotation;
		Vector3 e = Abs(r * new Vector3(s.x, 0, 0)) + Abs(r * new Vector3(0, s.y, 0)) + Abs(r * new Vector3(0, 0, s.z));
		min = c - e;
		max = c + e;
	}

	internal override bool Contains(Vector3 p) {
		Vector3 min, max;
		Bounds(out min, out max);
		return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
	}

	internal override float Enter(Vector3 o, Vector3 d) {
		Vector3 min, max;
		Bounds(out min, out max);
		// The ray is tested against the axis-aligned bounds of the turned box, so a turned box can
		// be hit in the empty corners of those bounds; Unity tests against the turned box itself.
		float near = float.NegativeInfinity, far = float.PositiveInfinity;
		for (int i = 0; i < 3; i++) {
			if (Math.Abs(d[i]) < 1e-9f) {
				if (o[i] < min[i] || o[i] > max[i]) {
					return -1;
				}
			} else {
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
		}
		return near <= far && near >= 0 ? near : -1;
	}

	internal override float DistanceTo(Vector3 p) {
		Vector3 min, max;
		Bounds(out min, out max);
		Vector3 q = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
		return (p - q).magnitude;
	}
}

public class SphereCollider : Collider {
	public Vector3 center;
	public float radius = 0.5f;

	float WorldRadius { get { return radius * Max(transform.lossyScale); } }

	internal override void Bounds(out Vector3 min, out Vector3 max) {
		Vector3 c = transform.TransformPoint(center);
		Vector3 r = Vector3.one * WorldRadius;
		min = c - r;
		max = c + r;
	}

	internal override bool Contains(Vector3 p) { return DistanceTo(p) <= 0; }
	internal override float DistanceTo(Vector3 p) { return Math.Max(0, (p - transform.TransformPoint(center)).magnitude - WorldRadius); }
	internal override float Enter(Vector3 o, Vector3 d) { return Physics.SphereEnter(o, d, transform.TransformPoint(center), WorldRadius); }
}

// An upright capsule that moves only when told to, stopping against solid colliders.
public class CharacterController : Collider {
	public float height = 2;
	public float radius = 0.5f;
	public Vector3 center;
	public bool isGrounded { get; private set; }
	public Vector3 velocity { get; private set; }
	float fall;

	float HalfHeight { get { return Math.Max(height / 2 * Math.Abs(transform.lossyScale.y), WorldRadius); } }
	float WorldRadius { get { return radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.z)); } }

	internal override void Bounds(out Vector3 min, out Vector3 max) {
		Vector3 c = transform.TransformPoint(center);
		Vector3 e = new Vector3(WorldRadius, HalfHeight, WorldRadius);
		min = c - e;
		max = c + e;
	}

	// The segment between the centres of the two end spheres.
	void Segment(out Vector3 bottom, out Vector3 top) {
		Vector3 c = transform.TransformPoint(center);
		float h = HalfHeight - WorldRadius;
		bottom = c - Vector3.up * h;
		top = c + Vector3.up * h;
	}

	internal override bool Contains(Vector3 p) { return DistanceTo(p) <= 0; }

	internal override float DistanceTo(Vector3 p) {
		Vector3 bottom, top;
		Segment(out bottom, out top);
		Vector3 q = new Vector3(bottom.x, Mathf.Clamp(p.y, bottom.y, top.y), bottom.z);
		return Math.Max(0, (p - q).magnitude - WorldRadius);
	}

	internal override float Enter(Vector3 o, Vector3 d) {
		Vector3 bottom, top;
		Segment(out bottom, out top);
		float r = WorldRadius, best = -1;
		float a = d.x * d.x + d.z * d.z;
		if (a > 1e-9f) {
			float ox = o.x - bottom.x, oz = o.z - bottom.z;
			float b = ox * d.x + oz * d.z, c = ox * ox + oz * oz - r * r;
			float disc = b * b - a * c;
			if (disc >= 0) {
				float t = (-b - (float)Math.Sqrt(disc)) / a;
				float y = o.y + d.y * t;
				if (t >= 0 && y >= bottom.y && y <= top.y) {
					best = t;
				}
			}
		}
		foreach (Vector3 end in new[] { bottom, top }) {
			float t = Physics.SphereEnter(o, d, end, r);
			if (t >= 0 && (best < 0 || t < best)) {
				best = t;
			}
		}
		return best;
	}

	/// <summary>
	/// Returns nothing, whereas Unity's CharacterController.Move returns the CollisionFlags of the
	/// move.
	/// </summary>
	public void Move(Vector3 motion) {
		Vector3 start = transform.position;
		isGrounded = Physics.Sweep(this, motion, null);
		velocity = Time.deltaTime > 0 ? (transform.position - start) / Time.deltaTime : Vector3.zero;
	}

	// Moves at a speed along the ground and falls under gravity.
	public void SimpleMove(Vector3 speed) {
		fall = isGrounded ? 0 : fall - 9.81f * Time.deltaTime;
		Move(new Vector3(speed.x, fall, speed.z) * Time.deltaTime);
	}
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public bool useGravity = true;
	internal HashSet<Collider> touching = new HashSet<Collider>();

	internal override void Copied() { touching = new HashSet<Collider>(); }

	public void AddExplosionForce(float force, Vector3 position, float radius) {
		Vector3 away = transform.position - position;
		float falloff = 1 - away.magnitude / radius;
		if (falloff > 0) {
			// The force goes straight into the velocity, with no mass and no time step; Unity's
			// default ForceMode.Force divides by the mass and applies the force over the physics
			// step.
			velocity += away.normalized * force * falloff;
		}
	}
}

public static class Physics {
	/// <summary>
	/// A float constant here; Unity's Physics.gravity is a settable Vector3, (0, -9.81, 0) by
	/// default.
	/// </summary>
	public const float gravity = 9.81f;
	static readonly Dictionary<Collider, HashSet<Collider>> triggered = new Dictionary<Collider, HashSet<Collider>>();

	internal static void Clear() { triggered.Clear(); }

	static List<Collider> Colliders() { return Engine.colliders.FindAll(c => c.Live); }

	internal static float SphereEnter(Vector3 o, Vector3 d, Vector3 c, float r) {
		Vector3 oc = o - c;
		float b = Vector3.Dot(oc, d), k = oc.sqrMagnitude - r * r;
		float disc = b * b - k;
		if (disc < 0) {
			return -1;
		}
		return -b - (float)Math.Sqrt(disc);
	}

	static bool Within(Transform t, Transform root) {
		for (; t != null; t = t.parent) {
			if (t == root) {
				return true;
			}
		}
		return false;
	}

	// Moves a collider's object axis by axis, stopping it flush against solid colliders it did not
	// already overlap. Says whether a downward move was stopped; the colliders met go in hits.
	internal static bool Sweep(Collider mover, Vector3 motion, List<Collider> hits) {
		Transform t = mover.transform;
		Vector3 min, max;
		mover.Bounds(out min, out max);
		Vector3 reach = Vector3.one * (motion.magnitude + 0.01f);
		List<Collider> solids = new List<Collider>();
		List<Vector3> lows = new List<Vector3>(), highs = new List<Vector3>();
		foreach (Collider c in Colliders()) {
			Vector3 otherMin, otherMax;
			c.Bounds(out otherMin, out otherMax);
			if (!c.isTrigger && !Within(c.transform, t) && Apart(min - reach, max + reach, otherMin, otherMax) == false) {
				solids.Add(c);
				lows.Add(otherMin);
				highs.Add(otherMax);
			}
		}
		bool stoppedBelow = false;
		foreach (int axis in new[] { 0, 2, 1 }) {
			float delta = motion[axis];
			if (delta == 0) {
				continue;
			}
			Vector3 newMin = min, newMax = max;
			newMin[axis] += delta;
			newMax[axis] += delta;
			float moved = delta;
			for (int i = 0; i < solids.Count; i++) {
				if (Apart(min, max, lows[i], highs[i]) && !Apart(newMin, newMax, lows[i], highs[i])) {
					// Within the margin already, the step is cut to nothing.
					float flush = delta > 0 ? Math.Max(lows[i][axis] - max[axis] - 0.001f, 0) : Math.Min(highs[i][axis] - min[axis] + 0.001f, 0);
					if (Math.Abs(flush) < Math.Abs(moved)) {
						moved = flush;
					}
					if (axis == 1 && delta < 0) {
						stoppedBelow = true;
					}
					if (hits != null) {
						hits.Add(solids[i]);
					}
				}
			}
			Vector3 p = t.position;
			p[axis] += moved;
			t.position = p;
			min[axis] += moved;
			max[axis] += moved;
		}
		return stoppedBelow;
	}

	internal static bool Apart(Vector3 a, Vector3 b, Vector3 c, Vector3 d) {
		return a.x >= d.x || c.x >= b.x || a.y >= d.y || c.y >= b.y || a.z >= d.z || c.z >= b.z;
	}

	internal static void Step() {
		float dt = Time.deltaTime;
		List<Collider> movers = new List<Collider>();
		foreach (Collider c in Colliders()) {
			if (c is CharacterController) {
				movers.Add(c);
			}
		}
		foreach (Rigidbody body in (Rigidbody[])Engine.FindAll(typeof(Rigidbody))) {
			if (body.gameObject.dying) {
				continue;
			}
			if (body.useGravity) {
				body.velocity.y -= gravity * dt;
			}
			Collider own = null;
			foreach (Component c in body.gameObject.components) {
				if (c is Collider && ((Collider)c).Live) {
					own = (Collider)c;
				}
			}
			if (own == null) {
				body.transform.position += body.velocity * dt;
				continue;
			}
			movers.Add(own);
			if (own.isTrigger) {
				body.transform.position += body.velocity * dt;
				continue;
			}
			List<Collider> hits = new List<Collider>();
			Vector3 before = body.transform.position;
			Sweep(own, body.velocity * dt, hits);
			Vector3 moved = body.transform.position - before;
			// Speed is lost only on an axis where something stopped the body; the tolerance lies above
			// the float rounding of positions as far out as the floors reach.
			for (int axis = 0; axis < 3; axis++) {
				if (Math.Abs(moved[axis]) < Math.Abs(body.velocity[axis] * dt) - 1e-4f) {
					Vector3 v = body.velocity;
					v[axis] = 0;
					body.velocity = v;
				}
			}
			foreach (Collider hit in hits) {
				if (body.touching.Add(hit)) {
					// Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay while
					// contact lasts and OnCollisionExit when it ends.
					Engine.SendAll(body.gameObject, "OnCollisionEnter", new Collision { gameObject = hit.gameObject });
					Engine.SendAll(hit.gameObject, "OnCollisionEnter", new Collision { gameObject = body.gameObject });
				}
			}
			body.touching.RemoveWhere(c => !c.Live || !Touches(own, c));
		}
		List<Collider> triggers = Colliders().FindAll(c => c.isTrigger);
		foreach (Collider mover in movers) {
			HashSet<Collider> last;
			if (!triggered.TryGetValue(mover, out last)) {
				last = new HashSet<Collider>();
			}
			HashSet<Collider> now = new HashSet<Collider>();
			foreach (Collider trigger in triggers) {
				if (trigger != mover && !Within(trigger.transform, mover.transform) && mover.Overlaps(trigger)) {
					now.Add(trigger);
					// No OnTriggerExit is sent when an overlap ends, though Unity sends one.
					string message = last.Contains(trigger) ? "OnTriggerStay" : "OnTriggerEnter";
					Engine.SendAll(trigger.gameObject, message, mover);
					Engine.SendAll(mover.gameObject, message, trigger);
				}
			}
			triggered[mover] = now;
		}
	}

	// Resting on a collider: still within a hair of it.
	static bool Touches(Collider a, Collider b) {
		Vector3 min, max, otherMin, otherMax;
		a.Bounds(out min, out max);
		b.Bounds(out otherMin, out otherMax);
		Vector3 e = Vector3.one * 0.01f;
		return !Apart(min - e, max + e, otherMin, otherMax);
	}

	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
		hitInfo = new RaycastHit();
		Vector3 d = direction.normalized;
		if (d == Vector3.zero) {
			return false;
		}
		float best = float.PositiveInfinity;
		foreach (Collider c in Colliders()) {
			if (!c.Contains(origin)) {
				float t = c.Enter(origin, d);
				if (t >= 0 && t <= maxDistance && t < best) {
					best = t;
					hitInfo.collider = c;
					hitInfo.distance = t;
					hitInfo.point = origin + d * t;
				}
			}
		}
		return hitInfo.collider != null;
	}

	public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) {
		RaycastHit hit;
		return Raycast(origin, direction, out hit, maxDistance);
	}

	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
	public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray.origin, ray.direction, maxDistance); }

	public static Collider[] OverlapSphere(Vector3 position, float radius) {
		return Colliders().FindAll(c => c.DistanceTo(position) <= radius).ToArray();
	}
}
}
