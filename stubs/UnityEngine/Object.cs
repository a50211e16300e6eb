// Stand-in for the Unity engine's Object: names, destruction (with the engine's "destroyed equals null"), cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }
		/// <summary>
		/// The flags are only stored. Unlike in Unity, nothing here acts on them.
		/// </summary>
		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// Unity's ToString names the full type, as in "(UnityEngine.GameObject)". This gives only
		/// the short type name.
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		// Destroy takes effect at the end of the frame; DestroyImmediate at once.
		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.QueueDestroy(obj); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Unity applies DontDestroyOnLoad only to root objects and warns otherwise. This marks
			// the root of any object given.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		static Object Clone(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Such an object is copied field by field and keeps its name, while Unity appends
			// "(Clone)" to a copy's name.
			if (source == null) return (Object)original.MemberwiseClone();
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			Engine.Register(copy);
			copy.Activated();
			return original is Component oc ? (Object)map[oc] : copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(source.name, true);
			map[source] = go;
			go.activeSelfValue = source.activeSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			Transform t = go.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			map[source.transform] = t;
			if (parent != null) { t.parentTransform = parent; parent.children.Add(t); }
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				if (c is Behaviour b) ((Behaviour)n).enabledValue = b.enabledValue;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
			return go;
		}

		// Copies what the engine serializes: public and [SerializeField] fields, arrays and lists element by
		// element; references into the cloned tree point at the clones.
		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type type = from.GetType(); type != null && type != typeof(MonoBehaviour) && type != typeof(Component) && type != typeof(object); type = type.BaseType)
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Engine.IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object u) return map.TryGetValue(u, out object m) ? m : u;
			if (value is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (value is IList l && value.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in l) n.Add(CopyValue(e, map));
				return n;
			}
			if (value.GetType().IsSerializable && !value.GetType().IsValueType && value.GetType().GetConstructor(Type.EmptyTypes) != null)
			{
				object n = Activator.CreateInstance(value.GetType());
				foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(n, CopyValue(f.GetValue(value), map));
				return n;
			}
			return value;
		}
	}
}
