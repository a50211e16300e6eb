using UnityEngine;

/// <summary>
/// A vector in the saved records. LitJson does not read floats back, so each part is kept as an int
/// at 100 times its value: a position of -49.14 is stored as -4914 and a rotation of 90 degrees as
/// 9000. GameManager.SetPlayerPos divides by 100 again.
/// </summary>
public class MyVector3
{
	public int x;

	public int y;

	public int z;

	public void SetVector(Vector3 v)
	{
		x = (int)System.Math.Round(v.x * 100f);
		y = (int)System.Math.Round(v.y * 100f);
		z = (int)System.Math.Round(v.z * 100f);
	}
}
