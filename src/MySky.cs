/*
 * Scrolls the texture offset of the renderer's shared material along X, Y or both, at xSpeed and
 * ySpeed per real-time second. Update adds the speed times the time since the previous frame and
 * wraps the offset back by one once it passes ±1.
 */
using UnityEngine;

public class MySky : MonoBehaviour
{
    public UVDirection uvDirection;
    public float xSpeed;
    public float ySpeed;
    public Material materail;
    private float preRealTime;

    void Start()
    {
        // sharedMaterial is the material asset itself, so the scroll shows on every renderer that
        // uses it.
        materail = renderer.sharedMaterial;   
    }

    void OnEnable()
    {
        // Resetting the timer here keeps the first frame after re-enabling from adding all the
        // time spent disabled.
        preRealTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float currentRealTime = Time.realtimeSinceStartup;
        // Real time is not scaled by Time.timeScale, so scrolling continues when the game is
        // slowed or paused through timeScale.
        float elapsed = currentRealTime - preRealTime;
        preRealTime = Time.realtimeSinceStartup;
        switch (uvDirection)
        {
            case UVDirection.X:
                float xoff = materail.mainTextureOffset.x + xSpeed * elapsed;
                // Example: 0.98 plus 0.5 × 0.1 gives 1.03, which wraps to 0.03.
                if (xoff > 1.0f)
                {
                    xoff--;
                }
                else if (xoff < -1.0f)
                {
                    xoff++;
                }
                materail.mainTextureOffset = new Vector2(xoff, materail.mainTextureOffset.y);
                break;
            case UVDirection.Y:
                float yoff = materail.mainTextureOffset.y + ySpeed * elapsed;
                if (yoff > 1.0f)
                {
                    yoff--;
                }
                else if (yoff < -1.0f)
                {
                    yoff++;
                }
                materail.mainTextureOffset = new Vector2(materail.mainTextureOffset.x, yoff);
                break;
            case UVDirection.XY:
                xoff = materail.mainTextureOffset.x + xSpeed * elapsed;
                if (xoff > 1.0f)
                {
                    xoff--;
                }
                else if (xoff < -1.0f)
                {
                    xoff++;
                }
                yoff = materail.mainTextureOffset.y + ySpeed * elapsed;
                if (yoff > 1.0f)
                {
                    yoff--;
                }
                else if (yoff < -1.0f)
                {
                    yoff++;
                }
                materail.mainTextureOffset = new Vector2(xoff, yoff);
                break;
        }   
    }
}
