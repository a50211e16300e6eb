// Stand-in for the Unity engine's colliders and bodies: Collider with world-space shapes (BoxCollider a box
// from center and size through the transform, CharacterController a capsule), CharacterController.Move that
// moves its transform and is pushed out of the colliders it runs into, and Rigidbody, which keeps whether it is
// kinematic (no body is simulated, so a force moves nothing).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Acceleration = 5 }

	public abstract class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] bool m_IsTrigger;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

		// The point of the shape nearest to p; p itself when it is inside.
		internal abstract Vector3 ClosestPoint(Vector3 p);

		// Where a ray (unit direction) enters the shape within max; a ray starting inside finds nothing.
		internal abstract bool Raycast(Vector3 origin, Vector3 dir, float max, out float t, out Vector3 point, out Vector3 normal);

		// A ray, or a sphere of the radius swept along it: advances by the gap to the shape until it touches.
		internal virtual bool Cast(Vector3 origin, Vector3 dir, float radius, float max, out float t, out Vector3 point, out Vector3 normal)
		{
			if (radius <= 0f) return Raycast(origin, dir, max, out t, out point, out normal);
			t = 0f; point = normal = Vector3.zero;
			for (int i = 0; i < 100 && t <= max; i++)
			{
				Vector3 p = origin + dir * t;
				point = ClosestPoint(p);
				float gap = (p - point).magnitude;
				if (gap <= radius + 1e-4f)
				{
					if (i == 0) return false;
					normal = (p - point) / gap;
					return true;
				}
				t += gap - radius;
			}
			return false;
		}

		internal static Vector3 OnSegment(Vector3 p, Vector3 a, Vector3 b)
		{
			Vector3 ab = b - a;
			float len2 = ab.sqrMagnitude;
			return len2 == 0f ? a : a + ab * Mathf.Clamp(Vector3.Dot(p - a, ab) / len2, 0f, 1f);
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] Vector3 m_Size = Vector3.one;

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Size; } set { m_Size = value; } }

		// The box in the world: its centre, unit axes and half extents.
		void Frame(out Vector3 c, Vector3[] axes, float[] half)
		{
			Matrix4x4 m = transform.localToWorldMatrix;
			c = m.MultiplyPoint3x4(m_Center);
			Vector3[] basis = { Vector3.right, Vector3.up, Vector3.forward };
			float[] size = { m_Size.x, m_Size.y, m_Size.z };
			for (int i = 0; i < 3; i++)
			{
				Vector3 col = m.MultiplyVector(basis[i]);
				axes[i] = col.normalized;
				half[i] = Math.Abs(size[i]) * col.magnitude / 2f;
			}
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			var axes = new Vector3[3]; var half = new float[3];
			Frame(out Vector3 c, axes, half);
			Vector3 q = c;
			for (int i = 0; i < 3; i++) q += axes[i] * Mathf.Clamp(Vector3.Dot(p - c, axes[i]), -half[i], half[i]);
			return q;
		}

		internal override bool Raycast(Vector3 origin, Vector3 dir, float max, out float t, out Vector3 point, out Vector3 normal)
		{
			var axes = new Vector3[3]; var half = new float[3];
			Frame(out Vector3 c, axes, half);
			float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
			t = 0f; point = normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				float o = Vector3.Dot(origin - c, axes[i]), d = Vector3.Dot(dir, axes[i]);
				if (Math.Abs(d) < 1e-8f)
				{
					if (Math.Abs(o) > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - o) / d, t2 = (half[i] - o) / d;
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tMin) { tMin = t1; normal = d > 0 ? -axes[i] : axes[i]; }
				tMax = Math.Min(tMax, t2);
				if (tMin > tMax) return false;
			}
			if (tMin < 0f || tMin > max) return false;
			t = tMin;
			point = origin + dir * t;
			return true;
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Vector3 normal { get; internal set; }
	}

	public class CharacterController : Collider
	{
		[SerializeField] Vector3 m_Center = Vector3.zero;
		[SerializeField] float m_Radius = 0.5f;
		[SerializeField] float m_Height = 2f;
		HashSet<Collider> triggersInside = new HashSet<Collider>();

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }

		// Whether the last Move ended touching something under the capsule.
		public bool isGrounded { get; private set; }

		// The capsule in the world: the segment from the lower to the upper sphere's centre, and the radius.
		void Capsule(out Vector3 a, out Vector3 b, out float r)
		{
			Vector3 s = transform.lossyScale;
			r = m_Radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
			float half = Math.Max(m_Height * Math.Abs(s.y) / 2f - r, 0f);
			Vector3 c = transform.TransformPoint(m_Center), up = transform.up;
			a = c - up * half;
			b = c + up * half;
		}

		internal override Vector3 ClosestPoint(Vector3 p)
		{
			Capsule(out Vector3 a, out Vector3 b, out float r);
			Vector3 s = OnSegment(p, a, b), d = p - s;
			return d.magnitude <= r ? p : s + d.normalized * r;
		}

		internal override bool Raycast(Vector3 origin, Vector3 dir, float max, out float t, out Vector3 point, out Vector3 normal)
		{
			Capsule(out Vector3 a, out Vector3 b, out float r);
			return RayCapsule(origin, dir, max, a, b, r, out t, out point, out normal);
		}

		// A swept sphere meets the capsule where the ray meets the capsule grown by the sphere's radius.
		internal override bool Cast(Vector3 origin, Vector3 dir, float radius, float max, out float t, out Vector3 point, out Vector3 normal)
		{
			Capsule(out Vector3 a, out Vector3 b, out float r);
			if (!RayCapsule(origin, dir, max, a, b, r + radius, out t, out point, out normal)) return false;
			point -= normal * radius;
			return true;
		}

		static bool RayCapsule(Vector3 o, Vector3 dir, float max, Vector3 a, Vector3 b, float r, out float t, out Vector3 point, out Vector3 normal)
		{
			t = float.PositiveInfinity; point = normal = Vector3.zero;
			if ((o - OnSegment(o, a, b)).magnitude < r) return false;
			foreach (Vector3 c in new[] { a, b })
			{
				Vector3 oc = o - c;
				float bq = Vector3.Dot(dir, oc), h = bq * bq - (oc.sqrMagnitude - r * r);
				if (h >= 0f && -bq - Mathf.Sqrt(h) >= 0f) t = Math.Min(t, -bq - Mathf.Sqrt(h));
			}
			Vector3 ba = b - a, oa = o - a;
			float baba = ba.sqrMagnitude, bard = Vector3.Dot(ba, dir), baoa = Vector3.Dot(ba, oa);
			float qa = baba - bard * bard, qb = baba * Vector3.Dot(dir, oa) - baoa * bard, qc = baba * oa.sqrMagnitude - baoa * baoa - r * r * baba;
			if (qa > 1e-8f && qb * qb - qa * qc >= 0f)
			{
				float tc = (-qb - Mathf.Sqrt(qb * qb - qa * qc)) / qa, y = baoa + tc * bard;
				if (tc >= 0f && y >= 0f && y <= baba) t = Math.Min(t, tc);
			}
			if (t > max) return false;
			point = o + dir * t;
			normal = (point - OnSegment(point, a, b)).normalized;
			return true;
		}

		// Moves by the motion, then steps out of each solid collider the capsule went into (those on this object
		// and its children, and those on ignored layer pairs, aside), telling the object of each contact with
		// OnControllerColliderHit; a trigger entered gets OnTriggerEnter and one left OnTriggerExit, as does this object.
		public void Move(Vector3 motion)
		{
			transform.position += motion;
			isGrounded = false;
			var hits = new List<ControllerColliderHit>();
			var inside = new HashSet<Collider>();
			foreach (Collider c in Physics.Colliders().ToArray())
			{
				if (c.transform.IsChildOf(transform) || !Physics.Collides(gameObject.layer, c.gameObject.layer)) continue;
				Capsule(out Vector3 a, out Vector3 b, out float r);
				Vector3 s = (a + b) / 2f, q = c.ClosestPoint(s);
				for (int i = 0; i < 8; i++) { s = OnSegment(q, a, b); q = c.ClosestPoint(s); }
				float gap = (s - q).magnitude;
				if (gap >= r) continue;
				if (c.isTrigger) { inside.Add(c); continue; }
				if (gap == 0f) continue;
				Vector3 normal = (s - q) / gap;
				transform.position += normal * (r - gap);
				if (q.y < a.y) isGrounded = true;
				hits.Add(new ControllerColliderHit { collider = c, normal = normal });
			}
			foreach (ControllerColliderHit hit in hits) gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
			Tell("OnTriggerEnter", inside.Where(c => !triggersInside.Contains(c)).ToArray());
			Tell("OnTriggerExit", triggersInside.Where(c => !inside.Contains(c)).ToArray());
			triggersInside = inside;
		}

		// Sends the message to each trigger's object, and to this object with the trigger.
		void Tell(string message, Collider[] triggers)
		{
			foreach (Collider c in triggers)
			{
				c.gameObject.SendMessage(message, this, SendMessageOptions.DontRequireReceiver);
				gameObject.SendMessage(message, c, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class Rigidbody : Component
	{
		[SerializeField] bool m_IsKinematic;

		public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }

		public void AddForce(Vector3 force) { }
		public void AddForce(Vector3 force, ForceMode mode) { }
	}
}
