using UnityEngine;

/// <summary>
/// AI attack: stops, turns to the action's Target and aims for 0.5 s, strikes with the current
/// weapon (a blow of fists or bat, a shot of sling or throw) at it, and ends 0.5 s later.
/// </summary>
public class AnimStateFireAI : AnimState
{
    private AgentActionFireAI Action;
    private float FireTime;
    private float EndOfStateTime;
    private bool Fired;

    public AnimStateFireAI(Animation anims, AgentHuman owner, SageLibrary_GameController sage)
        : base(anims, owner, sage)
    {
    }

    protected override void Initialize(AgentAction action)
    {
        base.Initialize(action);
        Action = action as AgentActionFireAI;
        Owner.BlackBoard.Desires.RemoteTarget = Action.Target;
        Owner.BlackBoard.Speed = 0f;
        Owner.NavMeshAgent.speed = 0f;
        Sage.SetSpeed();
        Sage.StartAimAttack();
        Fired = false;
        FireTime = Time.timeSinceLevelLoad + 0.5f;
        EndOfStateTime = FireTime + 0.5f;
    }

    public override void OnDeactivate()
    {
        base.OnDeactivate();
        Sage.StopAimAttack();
        Action.SetSuccess();
        Action = null;
    }

    public override void Update()
    {
        LookAt(Action.Target.Position);
        if (!Fired && FireTime <= Time.timeSinceLevelLoad)
        {
            Fired = true;
            Sage.TriggerAttack();
            // Fists and bat land their blow in TriggerAttack; other weapons shoot here.
            if (Owner.WeaponsComponent.CurrentWeapon != E_WeaponType.Boxing && Owner.WeaponsComponent.CurrentWeapon != E_WeaponType.Bat)
            {
                Owner.WeaponsComponent.GetCurrentWeapon().Fire((Action.Target.Position - Owner.Transform.position).normalized);
            }
        }
        if (EndOfStateTime <= Time.timeSinceLevelLoad)
        {
            Release();
        }
    }

    public override bool HandleNewAction(AgentAction action)
    {
        return HandleReaction(action);
    }
}
