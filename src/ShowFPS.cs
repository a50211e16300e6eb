/*
 * Shows frames per second on a label, averaged over windows of just over one second of unscaled
 * real time.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{

    public UILabel label;
    private float updateInterval = 1f;
    private float lastInterval;
    private int frames = 0;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void Update()
    {
        frames++;
        float currentInterval = Time.realtimeSinceStartup;
        if (currentInterval > lastInterval + updateInterval && label != null)
        {
            // Example: 61 frames over 1.02 s gives 59.80, shown as "59.80FPS".
            float fps = frames / (currentInterval - lastInterval);
            label.text = fps.ToString("f2") + "FPS";
            frames = 0;
            lastInterval = currentInterval;
        }
    }
}
