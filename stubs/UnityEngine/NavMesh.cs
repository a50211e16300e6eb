// Stand-in for the Unity engine's navigation: NavMesh, NavMeshHit, NavMeshPath and NavMeshAgent. No mesh is
// baked here, so the whole world is one open walkable surface: a path is the straight line to its end, a
// NavMesh raycast reaches its target, and an agent walks straight to its destination at its speed.
namespace UnityEngine
{
	public struct NavMeshHit
	{
		public Vector3 position { get; internal set; }
		public float distance { get; internal set; }
	}

	public sealed class NavMeshPath
	{
		public Vector3[] corners { get; internal set; } = new Vector3[0];
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;

		// Whether an edge lies between the two points; with none, the hit is the target.
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition) };
			return false;
		}

		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			return true;
		}
	}

	public sealed class NavMeshAgent : Behaviour
	{
		[SerializeField] float m_Speed = 3.5f;
		[SerializeField] int m_WalkableMask = NavMesh.AllAreas;
		Vector3 target;
		bool hasPath, stopped;

		public float speed { get { return m_Speed; } set { m_Speed = value; } }
		public int walkableMask { get { return m_WalkableMask; } set { m_WalkableMask = value; } }
		public bool updatePosition { get; set; } = true;
		public bool updateRotation { get; set; } = true;
		public Vector3 velocity { get; private set; }

		public Vector3 destination
		{
			get { return hasPath ? target : transform.position; }
			set { target = value; hasPath = true; }
		}

		// Stops walking the path until the agent is enabled anew.
		public void Stop() { stopped = true; velocity = Vector3.zero; }

		void OnEnable() { hasPath = stopped = false; velocity = Vector3.zero; }

		void Update()
		{
			velocity = Vector3.zero;
			if (!hasPath || stopped || !updatePosition || Time.deltaTime <= 0f) return;
			Vector3 to = target - transform.position;
			float step = m_Speed * Time.deltaTime;
			Vector3 move = to.magnitude <= step ? to : to.normalized * step;
			transform.position += move;
			velocity = move / Time.deltaTime;
			Vector3 flat = new Vector3(move.x, 0f, move.z);
			if (updateRotation && flat.sqrMagnitude > 1e-10f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
