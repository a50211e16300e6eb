// Stands in for NGUI's UIGrid: keeps its cell height; with nothing drawn its children are not laid out.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellHeight = 200f;
}
