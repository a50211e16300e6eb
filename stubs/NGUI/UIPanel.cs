// Stands in for NGUI's UIPanel: keeps its alpha and clip rectangle, and draws nothing.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	// Centre x, y and size z, w of the clip region; a zero size means the panel does not clip.
	public Vector4 baseClipRegion;

	public void SetRect(float x, float y, float width, float height)
	{
		baseClipRegion = new Vector4(x, y, width, height);
	}

	// The clip region's size, or the screen's when the panel does not clip.
	public Vector2 GetViewSize()
	{
		if (baseClipRegion.z > 0f)
		{
			return new Vector2(baseClipRegion.z, baseClipRegion.w);
		}
		return new Vector2(Screen.width, Screen.height);
	}

	// NGUI rebuilds the panel's draw calls here; nothing is drawn.
	public void SetDirty()
	{
	}
}
