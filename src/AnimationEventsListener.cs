using UnityEngine;

/// <summary>
/// Receives the footstep events SageLibrary_GameController puts on the run and walk clips and
/// plays the player's footsteps.
/// </summary>
public class AnimationEventsListener : MonoBehaviour
{
    public bool IsPlayer;

    void RunFoot()
    {
        if (IsPlayer)
        {
            AudioManager.Instance.PlaySound(SoundIds.Run);
        }
    }

    void WalkFoot()
    {
        if (IsPlayer)
        {
            AudioManager.Instance.PlaySound(SoundIds.Walk);
        }
    }
}
