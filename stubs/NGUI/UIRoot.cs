// Stands in for NGUI's UIRoot: a fixed-height UI root; GetPixelSizeAdjustment gives UI units per screen pixel.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public static float GetPixelSizeAdjustment(GameObject go)
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			UIRoot root = t.GetComponent<UIRoot>();
			if (root != null)
			{
				return (float)root.manualHeight / System.Math.Max(2, Screen.height);
			}
		}
		return 1f;
	}
}
