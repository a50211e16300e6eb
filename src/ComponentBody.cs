/*
 * Moves a human agent's body from its blackboard each frame, turning MoveDir times Speed times
 * frame time into CharacterController moves and keeping facing and blend values in step.
 * HandleAction records actions that arrive through the blackboard's ActionHandler. HandleMovement
 * then runs in LateUpdate and picks one mode per frame, in priority order: a short lock toward an
 * attack or dodge target, an active move action, a jump, or a plain move. The field rot is scratch
 * space shared by HandleMovement and Move.
 */
using UnityEngine;
public class ComponentBody : MonoBehaviour
{
    protected AgentHuman Owner;

    AgentActionMove      ActionMove;
    AgentActionAttack    ActionBoxing;
    AgentActionJump      ActionJump;
    AgentActionDodgePlayer ActionDodge;

    float     RotSpeed = 15.0f;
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

    private void LateUpdate()
    {
        HandleMovement();
    }
    Quaternion rot;
    Agent lockTarget;
    /// <summary>
    /// Absolute level time until which lock mode stays on. HandleAction sets it 0.5 s ahead for an
    /// attack with a target outside aim view, and 0.3 s ahead for a dodge.
    /// </summary>
    float LockTime;
    protected virtual void HandleMovement()
    {
        if (Owner.BlackBoard.IsRest)
        {
            return;
        }

        if (LockTime > Time.timeSinceLevelLoad)
        {
            Vector3 lookDirection = Vector3.zero;

            // Without a target the agent keeps facing forward. This happens for a dodge that
            // carries no target, or for an attack whose null target cleared lockTarget while a
            // lock was still running.
            if ( lockTarget == null)
            {
                lookDirection = Owner.Transform.forward;
            }
            else
            {
                lookDirection = lockTarget.Transform.position - Owner.Transform.position;
                lookDirection.Normalize();
            }
            
            rot = Owner.BlackBoard.Desires.Rotation;
            
            // A target standing exactly on the agent normalizes to zero, which SetLookRotation
            // cannot use, so rot then stays at the current desired rotation.
            if (lookDirection != Vector3.zero)
            {
                rot.SetLookRotation(lookDirection);
            }

            Owner.BlackBoard.Desires.Rotation = Quaternion.Slerp(Owner.BlackBoard.Desires.Rotation, rot, Time.deltaTime * 5);

            // Only yaw reaches the body, so a target above or below the agent tilts the desired
            // rotation but never the transform.
            FinalRotation.eulerAngles = new Vector3(0, rot.eulerAngles.y, 0);

            Owner.Transform.rotation = Quaternion.Lerp(Owner.Transform.rotation, FinalRotation, Time.deltaTime * 10);

            MoveOnLock( Owner.BlackBoard.MoveDir * Owner.BlackBoard.Speed * Time.deltaTime);
        }
        else if (ActionMove != null)
        {
            if (ActionMove.IsActive())
            {
                Move(Owner.BlackBoard.MoveDir * Owner.BlackBoard.Speed * Time.deltaTime);
            }

            // Rechecked after moving so that a finished action is dropped this frame; the jump or
            // plain branches then take over from the next frame.
            if (ActionMove.IsActive() == false)
            {
                ActionMove = null;
            }
        }
        else if (Owner.BlackBoard.IsJump)
        {
            Jump(Owner.BlackBoard.MoveDir * Owner.BlackBoard.Speed * Time.deltaTime);
        }
        else

        {
            Move(Owner.BlackBoard.MoveDir * Owner.BlackBoard.Speed * Time.deltaTime);
        }
    }


    public void HandleAction(AgentAction action)
    {
        if (action is AgentActionMove)
        {
            ActionMove = action as AgentActionMove;
        }
        else if (action is AgentActionAttack)
        {
            lockTarget = (action as AgentActionAttack).Target;

            if (lockTarget != null)
            {
                if (Owner.BlackBoard.IsAimView == false)
                {
                    LockTime = Time.timeSinceLevelLoad + 0.5f;
                }
            }
        }
        else if (action is AgentActionJump)
        {
            ActionJump = action as AgentActionJump;
        }
        else if (action is AgentActionDodgePlayer)
        {
            ActionDodge = action as AgentActionDodgePlayer;
            lockTarget = (action as AgentActionDodgePlayer).Target;
            LockTime = Time.timeSinceLevelLoad + 0.3f;
        }
    }

    public bool MoveOnLock(Vector3 velocity)
    {
        if (Owner.CharacterController == null)
        {
            return false;
        }

        // velocity is already a per-frame displacement, so gravity times frame time adds a fixed
        // downward step. At 50 fps with gravity -9.81 that step is about 0.196 units, which holds
        // the controller to the ground without building up fall speed.
        velocity += Physics.gravity * Time.deltaTime;

        if (velocity.sqrMagnitude > float.Epsilon)
        {
            Owner.CharacterController.Move(velocity); 
        }
        return true;
    }

    protected Quaternion aimRotation;
    Quaternion slingRotation;
    Quaternion backRotation;
    float oldYaw;
    float newYaw;


    float angleDelta;
    float yawTurn;
    float preAngleDelta;
    /// <summary>
    /// Applies a grounded move and updates one blend value: WalkDir while attack-aiming at a remote
    /// target, RunDir otherwise. Both aim at 0.5 plus or minus the travel-to-facing angle divided
    /// by 360, so they stay within 0 to 1. For a 90 degree difference the target is 0.25 or 0.75,
    /// depending on turn direction. Returns false only when there is no CharacterController.
    /// </summary>
    protected virtual bool Move(Vector3 velocity)
    {
        if (Owner.CharacterController == null)
        {
            return false;
        }
        velocity += Physics.gravity * Time.deltaTime;

        if (Owner.BlackBoard.IsAttackAim)
        {
            if (Owner.BlackBoard.IsAimView)
            {

            }
            else if (Owner.BlackBoard.AttackAimTime > 0.15f && Owner.BlackBoard.Desires.RemoteTarget != null)
            {
                // Records the travel facing and the yaw before the body snaps to the target below,
                // so the WalkDir step can measure how far the body turned.
                if (Mathf.Abs(velocity.x) > 0.01f || Mathf.Abs(velocity.z) > 0.01f)
                {
                    aimRotation = Owner.BlackBoard.Desires.Rotation;
                    aimRotation.SetLookRotation(new Vector3(velocity.x, 0, velocity.z));

                    oldYaw = Owner.Transform.eulerAngles.y;
                }

                Vector3 gotoVector = Owner.BlackBoard.Desires.RemoteTarget.Transform.position - Owner.Transform.position;
                gotoVector.Normalize();

                rot = Owner.BlackBoard.Desires.Rotation;

                if (gotoVector != Vector3.zero)
                {
                    rot.SetLookRotation(gotoVector);
                }

                Owner.BlackBoard.Desires.Rotation = rot;

                slingRotation = Owner.BlackBoard.Desires.Rotation;
                slingRotation.SetLookRotation(new Vector3(gotoVector.x, 0, gotoVector.z));

                Owner.Transform.rotation = slingRotation;
            }

            if (velocity.sqrMagnitude > float.Epsilon)
            {
                Owner.CharacterController.Move(velocity);

                if (Mathf.Abs(velocity.x) > 0.001f || Mathf.Abs(velocity.z) > 0.001f)
                {
                    if (Owner.BlackBoard.Desires.RemoteTarget != null)
                    {
                        angleDelta = Quaternion.Angle(aimRotation, Owner.Transform.rotation);
                        newYaw = Owner.Transform.eulerAngles.y;
                        yawTurn = oldYaw - newYaw;
                        // WalkDir is only retargeted when the angle has moved more than 3 degrees
                        // since the last measurement.
                        if (Mathf.Abs(preAngleDelta - angleDelta) > 3)
                        {
                            if (yawTurn > 180)
                            {
                                yawTurn -= 360;
                            }
                            else if (yawTurn < -180)
                            {
                                yawTurn += 360;
                            }

                            if (yawTurn > 0)
                            {
                                yawTurn = -1;
                            }
                            else
                            {
                                yawTurn = 1;
                            }

                            Owner.BlackBoard.Desires.WalkDir = Mathf.Lerp(Owner.BlackBoard.Desires.WalkDir, yawTurn * angleDelta / 360 + 0.5f, Time.deltaTime * 10);
                        }

                        preAngleDelta = angleDelta;
                    }

                }
            }
        }
        else
        {
            if (velocity.sqrMagnitude > float.Epsilon)
            {
                Owner.CharacterController.Move(velocity);

                if (Mathf.Abs(velocity.x) > 0.001f || Mathf.Abs(velocity.z) > 0.001f)
                {
                    aimRotation = Owner.BlackBoard.Desires.Rotation;
                    aimRotation.SetLookRotation(new Vector3(velocity.x, 0, velocity.z));

                    oldYaw = Owner.Transform.eulerAngles.y;

                    angleDelta = Quaternion.Angle(aimRotation, Owner.Transform.rotation);

                    Owner.Transform.rotation = Quaternion.Lerp(Owner.Transform.rotation, aimRotation, Time.deltaTime * 5);

                    newYaw = Owner.Transform.eulerAngles.y;
                    yawTurn = oldYaw - newYaw;



                    // Wraps the change into -180..180 so that crossing north counts as a small
                    // turn. For example, old 350 and new 5 give 345, which wraps to -15 and then
                    // maps to +1.
                    if (yawTurn > 180)
                    {
                        yawTurn -= 360;
                    }
                    else if (yawTurn < -180)
                    {
                        yawTurn += 360;
                    }

                    // Only the sign survives: a falling yaw gives -1 and a target below 0.5, while
                    // a rising or unchanged yaw gives +1.
                    if (yawTurn > 0)
                        {
                            yawTurn = -1;
                        }
                        else
                        {
                            yawTurn = 1;
                        }

                    Owner.BlackBoard.Desires.RunDir = Mathf.Lerp(Owner.BlackBoard.Desires.RunDir, yawTurn * angleDelta / 360 + 0.5f, Time.deltaTime * 10);
                }
            }
        }

        return true;
    }
    protected virtual bool Jump(Vector3 velocity)
    {
        if (Owner.CharacterController == null)
        {
            return false;
        }

        // Vertical speed is integrated by hand: this frame rises by the current JumpSpeed, and
        // then gravity lowers it. With JumpSpeed 5, frame time 0.02 and gravity -9.81, the rise is
        // 0.1 and JumpSpeed becomes about 4.80.
        velocity += Owner.BlackBoard.Desires.JumpSpeed * Vector3.up * Time.deltaTime;
        Owner.BlackBoard.Desires.JumpSpeed+= Time.deltaTime * Physics.gravity.y;

        if (velocity.sqrMagnitude > float.Epsilon)
        {
            Owner.CharacterController.Move(velocity);
        }

        return true;
    }
    /// <summary>
    /// Plain displacement with no gravity and no rotation change. It does nothing without a
    /// CharacterController.
    /// </summary>
    protected void Dodge(Vector3 velocity)
    {
        if (Owner.CharacterController == null)
        {
            return ;
        }

        if (velocity.sqrMagnitude > float.Epsilon)
        {
            Owner.CharacterController.Move(velocity);
        }
    }
}
