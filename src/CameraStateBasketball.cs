/*
 * Camera mode that places the camera at a fixed point on the owner and aims it at a second point,
 * while turning off the player's move control.
 */
using UnityEngine;

public class CameraStateBasketball : CameraState
{
    private Transform DefaultPos;
    private Transform DefaultLookat;
    private GameObject Offset;
    private Transform OffsetTransform;
    float speed = 10f;
    public CameraStateBasketball(AgentHuman owner) : base(owner)
    {
        // Both child points must exist under the owner; a missing one leaves a null, and the
        // position reads below fail on it.
        DefaultPos = Owner.transform.Find("CameraBasketballPos");
        DefaultLookat = Owner.transform.Find("CameraBasketballDir");
        Offset = new GameObject("CameraOffsetBasketball");
        OffsetTransform = Offset.transform;
        OffsetTransform.parent = Owner.transform;
        OffsetTransform.position = DefaultPos.position;
        OffsetTransform.LookAt(DefaultLookat.position);
        Offset.SetActiveRecursively(false);
    }

    public override Transform GetDesiredCameraTransform()
    {
        // The offset is placed again on every call, so the view follows the owner's points as the
        // owner moves and turns.
        OffsetTransform.position = DefaultPos.position;
        OffsetTransform.LookAt(DefaultLookat.position);
        return OffsetTransform;
    }

    public override void Activate(Transform t)
    {
        base.Activate(t);
        Offset.SetActiveRecursively(true);
        // Move input stays off until Deactivate turns it back on.
        Owner.PlayerComponent.Controls.Move.Enabled = false;
    }

    public override void Deactivate()
    {
        Offset.SetActiveRecursively(false);
        base.Deactivate();
        Owner.PlayerComponent.Controls.Move.Enabled = true;
    }
}
