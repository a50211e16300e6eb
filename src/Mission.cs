using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's cache of NPC agents. GetAgendFromCache hands out an agent of a type, made from the
/// prefab Resources "Enemy/Enemy" + type number the first times, up to MaxCount of each type; an
/// agent is out while its object is active, and ReturnAgent deactivates it back into the cache.
/// Also the scene's lookups: active agents (the player first), the nearest interaction object and
/// enemy, projectile ray casts and each enemy's materials.
/// </summary>
public class Mission : MonoBehaviour
{
	public static Mission Instance;
	public static List<InteractionObject> InteractionObjects = new List<InteractionObject>();

	public int MaxCount = 3;

	private Dictionary<E_EnemyType, List<GameObject>> cache = new Dictionary<E_EnemyType, List<GameObject>>();
	private Dictionary<int, Material> materials = new Dictionary<int, Material>();
	private Dictionary<int, Material> fadeMaterials = new Dictionary<int, Material>();

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
	}

	public GameObject GetAgendFromCache(E_EnemyType type)
	{
		List<GameObject> agents;
		if (!cache.TryGetValue(type, out agents))
		{
			agents = new List<GameObject>();
			cache[type] = agents;
		}
		foreach (GameObject agent in agents)
		{
			if (!agent.active)
			{
				agent.SetActive(true);
				return agent;
			}
		}
		if (agents.Count >= MaxCount)
		{
			return null;
		}
		GameObject prefab = Resources.Load("Enemy/Enemy" + (int)type) as GameObject;
		SkinnedMeshRenderer skin = prefab.GetComponentInChildren<SkinnedMeshRenderer>();
		if (skin != null)
		{
			materials[(int)type] = skin.sharedMaterial;
		}
		GameObject go = Instantiate(prefab) as GameObject;
		agents.Add(go);
		return go;
	}

	public void ReturnAgent(GameObject go)
	{
		foreach (List<GameObject> agents in cache.Values)
		{
			if (agents.Contains(go) && go.active)
			{
				go.SendMessage("Deactivate", SendMessageOptions.DontRequireReceiver);
				go.SetActive(false);
				return;
			}
		}
	}

	/// <summary>
	/// Takes back the first agent of the type that is out, so one can be handed out again.
	/// </summary>
	public void ReturnAgent(E_EnemyType type)
	{
		List<GameObject> agents;
		if (cache.TryGetValue(type, out agents))
		{
			GameObject go = agents.Find(a => a.active);
			if (go != null)
			{
				ReturnAgent(go);
			}
		}
	}

	public void ReturnAllAgent()
	{
		foreach (GameObject go in GetActiveAgents())
		{
			ReturnAgent(go);
		}
	}

	public List<GameObject> GetActiveAgents()
	{
		List<GameObject> result = new List<GameObject>();
		if (Player.Instance != null)
		{
			result.Add(Player.Instance.gameObject);
		}
		foreach (List<GameObject> agents in cache.Values)
		{
			result.AddRange(agents.FindAll(a => a.active));
		}
		return result;
	}

	public InteractionObject GetNearestInteractionObject(Vector3 pos, float maxDistance)
	{
		InteractionObject nearest = null;
		foreach (InteractionObject obj in InteractionObjects)
		{
			float distance = Vector3.Distance(pos, obj.transform.position);
			if (obj.gameObject.active && distance <= maxDistance)
			{
				nearest = obj;
				maxDistance = distance;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Distance from pos to the nearest living agent that is not agent's friend.
	/// </summary>
	public float GetDistanceToNearestEnemy(Vector3 pos, AgentHuman agent)
	{
		float nearest = float.MaxValue;
		foreach (GameObject go in GetActiveAgents())
		{
			AgentHuman other = go.GetComponent<AgentHuman>();
			if (other != agent && other.IsAlive && !agent.IsFriends(other))
			{
				nearest = Mathf.Min(nearest, Vector3.Distance(pos, other.Position));
			}
		}
		return nearest;
	}

	/// <summary>
	/// The nearest object hit between from and to; triggers only count with hitTriggers.
	/// </summary>
	public GameObject RayCast(Vector3 from, Vector3 to, bool hitTriggers)
	{
		GameObject nearest = null;
		float nearestDistance = float.MaxValue;
		foreach (RaycastHit hit in Physics.RaycastAll(from, to - from, Vector3.Distance(from, to)))
		{
			if ((hitTriggers || !hit.collider.isTrigger) && hit.distance < nearestDistance)
			{
				nearest = hit.collider.gameObject;
				nearestDistance = hit.distance;
			}
		}
		return nearest;
	}

	/// <summary>
	/// The enemy's own material.
	/// </summary>
	public Material GetMaterial(int enemyId)
	{
		Material material;
		materials.TryGetValue(enemyId, out material);
		return material;
	}

	/// <summary>
	/// The enemy's see-through material for fading in, one shared by all its agents.
	/// </summary>
	public Material GetMatFromCache(int enemyId)
	{
		Material material;
		if (!fadeMaterials.TryGetValue(enemyId, out material))
		{
			material = new Material(Shader.Find("Transparent/Diffuse"));
			fadeMaterials[enemyId] = material;
		}
		return material;
	}
}
