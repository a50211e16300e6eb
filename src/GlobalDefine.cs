using UnityEngine;

/// <summary>
/// Screen measures in UI units. The UI is 480 units high, so screenRatioWidth is the screen's width
/// in those units and screenWidthFit that width over the 800 of the 800x480 layout.
/// </summary>
public class GlobalDefine
{
    public static float screenRatioWidth = 800f;
    public static float screenWidthFit = 1f;

    public static void Init()
    {
        screenRatioWidth = 480f * Screen.width / Screen.height;
        screenWidthFit = screenRatioWidth / 800f;
    }
}
