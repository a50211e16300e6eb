// Stands in for NGUI's UIWidget: keeps its colour, alpha and size, and draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// NGUI rebuilds the widget's geometry here; nothing is drawn.
	public void SetDirty()
	{
	}
}
