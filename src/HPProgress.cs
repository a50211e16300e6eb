/*
 * Places a health bar Y units above a world point, matches the main camera's rotation when one
 * exists, and sets the slider value.
 */
using UnityEngine;


public class HPProgress : MonoBehaviour
{
	public GameObject Attack;
	public GameObject Defense;
	public GameObject Normal;

	public UILabel Info;
	public UISlider uiSlider;

	public float Y = 1;

	public void UpdatePosition(Vector3 position)
	{
		position.y += Y;
		this.transform.position = position;
		if (Camera.main != null)
		{
			this.transform.rotation = Camera.main.transform.rotation;
		}
	}

	public void UpdateProgress(float value)
	{
		this.uiSlider.value = value;
	}
}
