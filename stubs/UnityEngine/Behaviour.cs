// Stand-in for the Unity engine's Behaviour: a component that can be enabled, and gets the engine's
// lifecycle messages (Awake, OnEnable, Start, the updates, OnDisable, OnDestroy) found by name.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal bool awoken, started, enabledNow;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (!awoken || !gameObject.activeInHierarchy) return;
				if (value) Enable(); else Disable();
			}
		}

		public bool isActiveAndEnabled { get { return enabledValue && gameObject != null && gameObject.activeInHierarchy; } }

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake", null);
			}
			if (enabledValue && !destroyed) Enable();
		}

		internal void Deactivate()
		{
			if (enabledNow) Disable();
			if (this is MonoBehaviour m) m.StopAllCoroutines();
		}

		void Enable()
		{
			if (enabledNow) return;
			enabledNow = true;
			Engine.Call(this, "OnEnable", null);
		}

		void Disable()
		{
			if (!enabledNow) return;
			enabledNow = false;
			Engine.Call(this, "OnDisable", null);
		}
	}
}
