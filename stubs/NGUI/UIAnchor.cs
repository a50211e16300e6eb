// Stands in for NGUI's UIAnchor: keeps its enabled state; with nothing drawn there is no screen edge to place it at.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public void Awake()
	{
	}

	public void Start()
	{
	}

	public void Update()
	{
	}
}
