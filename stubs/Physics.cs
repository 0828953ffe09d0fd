// Stand-in for Unity's physics (UnityEngine): rigidbodies integrated each fixed step, box colliders
// as world boxes, trigger and collision messages when two begin to overlap, and moving bodies
// pushed out of static solids.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float mass = 1;
		public float angularDrag = 0.05f;
		Vector3 force, torque;

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 f) { AddForce(f, ForceMode.Force); }
		public void AddForce(Vector3 f, ForceMode mode)
		{
			if (mode == ForceMode.Force) force += f / mass;
			else if (mode == ForceMode.Acceleration) force += f;
			else if (mode == ForceMode.Impulse) velocity += f / mass;
			else velocity += f;
		}
		public void AddRelativeForce(Vector3 f) { AddForce(rotation * f, ForceMode.Force); }
		public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(rotation * f, mode); }
		public void AddRelativeTorque(Vector3 t, ForceMode mode)
		{
			Vector3 w = rotation * t;
			// Torque here is scaled by mass alone, while Unity divides it by the body's inertia
			// tensor, so spin rates differ from the real engine.
			if (mode == ForceMode.Impulse) angularVelocity += w / mass;
			else if (mode == ForceMode.VelocityChange) angularVelocity += w;
			else torque += mode == ForceMode.Force ? w / mass : w;
		}

		internal void Integrate(float dt)
		{
			if (isKinematic) { force = torque = Vector3.zero; return; }
			velocity += (force + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			angularVelocity = (angularVelocity + torque * dt) * (1 - angularDrag * dt);
			if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
			force = torque = Vector3.zero;
			transform.position += velocity * dt;
			float angle = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (angle > 0) transform.rotation = Quaternion.AngleAxis(angle, angularVelocity) * transform.rotation;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		internal int id = ++lastId;
		static int lastId;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The world box around the turned and scaled box.
		public override Bounds bounds
		{
			get
			{
				Quaternion r = transform.rotation;
				Vector3 s = Vector3.Scale(size, transform.localScale) * 0.5f;
				Vector3 ax = r * new Vector3(s.x, 0, 0), ay = r * new Vector3(0, s.y, 0), az = r * new Vector3(0, 0, s.z);
				Bounds b = new Bounds(transform.position + r * Vector3.Scale(center, transform.localScale), Vector3.zero);
				b.extents = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
				return b;
			}
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static HashSet<long> touching = new HashSet<long>();

		internal static void Reset() { touching.Clear(); }

		static List<Collider> Live()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.inScene && go.activeInHierarchy) list.AddRange(go.GetComponents<Collider>());
			return list;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Live().FindAll(c =>
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) return false;
				Bounds b = c.bounds;
				Vector3 n = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				return Vector3.Distance(n, position) <= radius;
			}).ToArray();
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && go.inScene && go.activeInHierarchy) body.Integrate(dt);
			}
			List<Collider> all = Live();
			Bounds[] boxes = new Bounds[all.Count];
			for (int i = 0; i < all.Count; i++) boxes[i] = all[i].bounds;
			int[] order = new int[all.Count];
			for (int i = 0; i < order.Length; i++) order[i] = i;
			Array.Sort(order, (a, b) => boxes[a].min.x.CompareTo(boxes[b].min.x));
			HashSet<long> now = new HashSet<long>();
			List<Collider[]> began = new List<Collider[]>();
			for (int i = 0; i < order.Length; i++)
				for (int j = i + 1; j < order.Length && boxes[order[j]].min.x <= boxes[order[i]].max.x; j++)
				{
					Collider a = all[order[i]], b = all[order[j]];
					Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
					if ((ra == null && rb == null) || a.gameObject == b.gameObject || !boxes[order[i]].Intersects(boxes[order[j]])) continue;
					long key = Math.Min(a.id, b.id) * 100000000L + Math.Max(a.id, b.id);
					now.Add(key);
					if (!touching.Contains(key)) began.Add(new Collider[] { a, b });
					if (a.isTrigger || b.isTrigger) continue;
					// Only a body overlapping a collider without a Rigidbody is pushed out. Two
					// bodies pass through each other here, whereas Unity resolves contacts between
					// them.
					if (rb == null) PushOut(ra, boxes[order[i]], boxes[order[j]]);
					else if (ra == null) PushOut(rb, boxes[order[j]], boxes[order[i]]);
				}
			touching = now;
			// Only enter messages are sent. Unity also sends OnTriggerExit and OnCollisionExit and
			// their Stay forms, which nothing here delivers.
			foreach (Collider[] pair in began)
			{
				bool trigger = pair[0].isTrigger || pair[1].isTrigger;
				for (int k = 0; k < 2; k++)
				{
					Collider self = pair[k], other = pair[1 - k];
					if (!self.gameObject.inScene || !self.gameObject.activeInHierarchy || !other.gameObject.inScene) continue;
					if (trigger) self.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
					else self.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other }, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

		// Moves the body out along the axis of least overlap and stops its motion into the solid.
		static void PushOut(Rigidbody body, Bounds moving, Bounds solid)
		{
			if (body.isKinematic) return;
			float[] depth = {
				solid.max.x - moving.min.x, moving.max.x - solid.min.x,
				solid.max.y - moving.min.y, moving.max.y - solid.min.y,
				solid.max.z - moving.min.z, moving.max.z - solid.min.z };
			int best = 0;
			for (int i = 1; i < 6; i++) if (depth[i] < depth[best]) best = i;
			float sign = best % 2 == 0 ? 1 : -1;
			Vector3 axis = best < 2 ? Vector3.right : best < 4 ? Vector3.up : Vector3.forward;
			body.transform.position += axis * (depth[best] * sign);
			float into = Vector3.Dot(body.velocity, axis) * sign;
			if (into < 0) body.velocity -= axis * (into * sign);
		}
	}
}
