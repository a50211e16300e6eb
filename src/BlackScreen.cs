using UnityEngine;

/// <summary>
/// Black cover over the whole screen. TurnOffScreen fades it in, TurnOnScreen fades it out, and
/// BlackSc cuts to black and fades back.
/// </summary>
public class BlackScreen : MonoBehaviour
{
    public static BlackScreen instance;

    public UIWidget black;
    // Seconds a whole fade takes.
    public float fadeTime = 0.5f;

    float targetAlpha;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        float step = Time.deltaTime / fadeTime;
        if (black.alpha < targetAlpha)
        {
            black.alpha = Mathf.Clamp(black.alpha + step, 0f, targetAlpha);
        }
        else
        {
            black.alpha = Mathf.Clamp(black.alpha - step, targetAlpha, 1f);
        }
    }

    public void TurnOffScreen()
    {
        targetAlpha = 1f;
    }

    public void TurnOnScreen()
    {
        targetAlpha = 0f;
    }

    public void BlackSc()
    {
        black.alpha = 1f;
        targetAlpha = 0f;
    }
}
