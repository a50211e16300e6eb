/*
 * Fills static difficulty tables on Start: levelDistance gets four distance thresholds and
 * carNumRate gets five probability rows. These statics stay null until this Start has run.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelController : MonoBehaviour {
	
	
	public static int levelNum;
	
	public static float[] levelDistance = null;
	
	public static List<float[]> carNumRate;
	
	private static float[] carNumRate0;
	private static float[] carNumRate1;
	private static float[] carNumRate2;
	private static float[] carNumRate3;
	private static float[] carNumRate4;
	
	void Start () {
		levelDistance = new float[]{100f,1000f,1500f,2000f};
		
		// Each row has four weights that sum to 1, and later rows shift weight toward the higher
		// indexes. For example, row 0 is 0.65 and 0.35 and row 4 peaks at index 2 with 0.45.
		carNumRate0 = new float[]{0.65f,0.35f,0.0f,0.0f};
		carNumRate1 = new float[]{0.5f,0.35f,0.15f,0.0f};
		carNumRate2 = new float[]{0.3f,0.4f,0.25f,0.05f};
		carNumRate3 = new float[]{0.2f,0.3f,0.4f,0.1f};
		carNumRate4 = new float[]{0.1f,0.3f,0.45f,0.15f};
		
		carNumRate  = new List<float[]>();
		carNumRate.Add(carNumRate0);
		carNumRate.Add(carNumRate1);
		carNumRate.Add(carNumRate2);
		carNumRate.Add(carNumRate3);
		carNumRate.Add(carNumRate4);
	}
	
	void Update () {
	
	}
}
