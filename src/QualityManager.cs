/*
 * Picks a device quality tier once, lazily, from system and graphics memory sizes, with overrides
 * for certain model strings, and records screen ratios against an 800x480 reference at the same
 * time. SetQualityByScreenWidth can overwrite the tier afterwards without touching the ratio
 * fields.
 */
using UnityEngine;


public class QualityManager
{
    public static Vector2 screenScale = new Vector2( 1, 1 );
    public const float STANDARD_SCREEN_WIDTH = 800f;
    public const float STANDARD_SCREEN_HEIGHT = 480f;
	public static bool hasInit = false;
	private static Quality currentQuality = Quality.Low;
	/// <summary>
	/// The first read runs DetectQuality, which also fills screenScale and the ratio fields, so
	/// those keep their initial values until this getter has been called.
	/// </summary>
	public static Quality CurrentQuality {
		get {
			if (!hasInit) {
				DetectQuality ();
			}
			return currentQuality;
		}
	}

	public static float screenRatioWidth;
	public static float screenWHRatio;
	public static float screenWidthFit;

	private static void DetectQuality ()
	{
		hasInit = true;

		screenScale.x = (float)Screen.width / STANDARD_SCREEN_WIDTH;
        screenScale.y = (float)Screen.height / STANDARD_SCREEN_HEIGHT;
        // At 1280x720, screenScale is (1.6, 1.5), the ratio is ≈1.778, screenRatioWidth is ≈853.3
        // and screenWidthFit is ≈1.067.
        screenWHRatio = (float)Screen.width / (float)Screen.height;
        screenRatioWidth = STANDARD_SCREEN_HEIGHT * screenWHRatio;
        screenWidthFit = screenRatioWidth / STANDARD_SCREEN_WIDTH;

        Quality memoryQuality = GetMemoryQuality ();
		Quality graphicsMemoryQuality = GetGMemoryQuality ();

		// When the graphics memory tier ranks below the system memory tier, the result is the
		// memory tier's value minus 100 rather than the graphics tier itself.
		if (graphicsMemoryQuality < memoryQuality) {
			currentQuality = memoryQuality - 100;
		} else {
			currentQuality = memoryQuality;
		}

		string phoneModel = Platform.GetPhoneModel ();
		Debug.Log (phoneModel);

		// Tablet Nexus 10
		if (phoneModel != null && phoneModel.Equals ("Nexus 10")) {
			currentQuality = Quality.Low;
		}

		// Tablet Samsung Galaxy Tab 10.1
		if (phoneModel != null && phoneModel.Equals ("GT-P5110")) {
			currentQuality = Quality.Worst;
		}
        if (phoneModel != null && phoneModel.Equals("GT-P3110"))
        {
            currentQuality = Quality.Worst;
        }

        Debug.Log (currentQuality.ToString ());
	
        // Debug
        Debug.Log("Quality :" + currentQuality);
        Debug.Log("Mem: " + SystemInfo.systemMemorySize);
        Debug.Log("Graphic Mem :" + SystemInfo.graphicsMemorySize);
	}

	public static Quality GetMemoryQuality ()
	{
		int mem = SystemInfo.systemMemorySize;
		// Thresholds are in megabytes, as SystemInfo reports them.
		if (mem < 300) {
			return Quality.Worst;
		} else if (mem < 600) {
			return Quality.Low;
		} else if (mem < 1200) {
			return Quality.Medium;
		} else {
			return Quality.High;
		}
	}

	public static Quality GetGMemoryQuality ()
	{
		int mem = SystemInfo.graphicsMemorySize;
		if (mem < 128) {
			return Quality.Worst;
		} else if (mem < 130) {
			return Quality.Low;
		} else if (mem < 300) {
			return Quality.Medium;
		} else {
			return Quality.High;
		}
	}

	public static void SetQualityByScreenWidth ()
	{
		if (Screen.width < 800) {
			currentQuality = Quality.Low;
		} else if (Screen.width < 1000) {
			currentQuality = Quality.Medium;
		} else {
			currentQuality = Quality.High;
		}
		UnityEngine.Debug.Log ("[Set Quality] " + currentQuality.ToString ());
	}
}
