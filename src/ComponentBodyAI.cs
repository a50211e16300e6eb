/*
 * Body component for AI agents. Each frame it eases the transform's yaw toward the blackboard's
 * desired rotation at a rate of 10 times frame time, ignoring pitch and roll. It registers for
 * blackboard actions in Start but only keeps the latest move action.
 */
using UnityEngine;
public class ComponentBodyAI : MonoBehaviour
{
    protected AgentHuman Owner;

    AgentActionMove      ActionMove;

    float     RotSpeed = 5.0f;
    private float RotationSpeed
    {
        get { return RotSpeed; }
        set { RotSpeed = value; }
    }
    float     RotattionDiff;
    Quaternion FinalRotation;


    private void Start()
    {
        Owner = GetComponent<AgentHuman>();

        Owner.BlackBoard.ActionHandler += HandleAction;
    }

    private void Update()
    {
        FinalRotation.eulerAngles = new Vector3(0, Owner.BlackBoard.Desires.Rotation.eulerAngles.y, 0);
        // Skipped while time is frozen.
        if (Time.deltaTime > float.Epsilon)
        {
            Owner.Transform.rotation = Quaternion.Lerp(Owner.Transform.rotation, FinalRotation, 10 * Time.deltaTime);
        }
    }

    protected virtual void HandleMovement()
    {
    }


    public void HandleAction(AgentAction action)
    {
        if (action is AgentActionMove)
        {
            ActionMove = action as AgentActionMove;
        }
    }
}
