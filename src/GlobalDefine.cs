using UnityEngine;

/// <summary>
/// Screen measures in UI units, on QualityManager's standard layout: screenRatioWidth is the
/// screen's width in units at the standard height, screenWidthFit that width over the standard width.
/// </summary>
public class GlobalDefine
{
    public static float screenRatioWidth = QualityManager.STANDARD_SCREEN_WIDTH;
    public static float screenWidthFit = 1f;

    public static void Init()
    {
        screenRatioWidth = QualityManager.STANDARD_SCREEN_HEIGHT * Screen.width / Screen.height;
        screenWidthFit = screenRatioWidth / QualityManager.STANDARD_SCREEN_WIDTH;
    }
}
