// Stand-in for the Unity engine's physics queries: Physics (ray and sphere casts against the colliders that
// are in the scene, gravity, ignored layer pairs), RaycastHit, and LayerMask with the project's layer names.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			var pair = (Math.Min(layer1, layer2), Math.Max(layer1, layer2));
			if (ignore) ignoredLayers.Add(pair); else ignoredLayers.Remove(pair);
		}

		internal static bool Collides(int layer1, int layer2) { return !ignoredLayers.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2))); }

		// The enabled colliders of active objects, triggers too.
		internal static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Collider col && col.enabled && !col.destroyed) yield return col;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = Cast(origin, direction, 0f, maxDistance, layerMask).FirstOrDefault();
			return hitInfo.collider != null;
		}

		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
		{
			return RaycastAll(origin, direction, maxDistance, DefaultRaycastLayers);
		}
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, 0f, maxDistance, layerMask);
		}

		public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float maxDistance, int layerMask)
		{
			return Cast(origin, direction, radius, maxDistance, layerMask);
		}

		// Hits of a ray (radius 0) or a swept sphere on the mask's layers within maxDistance, nearest first; a
		// shape the cast starts in is not hit.
		static RaycastHit[] Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			if (direction.sqrMagnitude == 0f) return hits.ToArray();
			Vector3 dir = direction.normalized;
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Cast(origin, dir, radius, maxDistance, out float t, out Vector3 point, out Vector3 normal))
					hits.Add(new RaycastHit { point = point, normal = normal, distance = t, collider = c });
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public struct LayerMask
	{
		// The built-in layers and the project's own; Player and Enemy are numbered as E_LayerType has them.
		static readonly string[] names = new string[32];

		static LayerMask()
		{
			names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
			names[9] = "Player"; names[10] = "Enemy"; names[11] = "Floor"; names[12] = "Use";
			names[15] = "EnemyCollider"; names[17] = "ShadowReceiver"; names[18] = "PlayerWall";
		}

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}
}
