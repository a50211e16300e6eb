/// <summary>
/// Names of the animation controller's states and of the character model's clips.
/// </summary>
public static class AnimName
{
    // Base state machine
    public const string IdleState = "IdleState";
    /// <summary>
    /// Each value repeats its member's name exactly, and C# string equality is case-sensitive by
    /// default, so any name matched against these must use the same spelling and case.
    /// </summary>
    public const string AttackIdle = "AttackIdle";
    public const string RunState = "RunState";
    public const string Attack0State = "Attack0State";
    public const string Attack1State = "Attack1State";
    public const string Attack2State = "Attack2State";
    public const string ThumpState = "ThumpState";
    public const string InjuryState = "InjuryState";
    /// <summary>
    /// AnimState.HandleReaction triggers the left hit only for E_AIHit.LEFT, and every other hit
    /// type goes to the right side.
    /// </summary>
    public const string HitLeftState = "HitLeftState";
    public const string HitRightState = "HitRightState";
    public const string RestState = "RestState";
    public const string JumpState = "JumpState";
    public const string KissState = "KissState";
    public const string HelloState = "HelloState";
    public const string ProvokeState = "ProvokeState";
    public const string ThreatState = "ThreatState";
    public const string AfraidState = "AfraidState";
    public const string TalkState = "TalkState";
    public const string HappyState = "HappyState";
    public const string PickState = "PickState";
    public const string ThrowState = "ThrowState";
    /// <summary>
    /// AnimStateBasketball triggers the basketball pose on entry and a basket throw for each
    /// AgentActionBasketThrow it takes while active.
    /// </summary>
    public const string BasketballState = "BasketballState";
    public const string BasketThrowState = "BasketThrowState";
    /// <summary>
    /// AnimStateDodge triggers the left dodge only for E_StrafeDirection.Left and the right one for
    /// any other side.
    /// </summary>
    public const string DodgeLeftState = "DodgeLeftState";
    public const string DodgeRightState = "DodgeRightState";
    public const string DeathState = "DeathState";
    // UseBat, UseSling, UseObj and Defense state machines
    public const string BatState = "BatState";
    public const string SlingAimState = "SlingAimState";
    public const string SlingShotState = "SlingShotState";
    public const string ObjAimState = "ObjAimState";
    public const string ObjShotState = "ObjShotState";
    /// <summary>
    /// AnimStateDefense starts the Defense state machine on entry and triggers the defense hit for
    /// each AgentActionInjuryFake it takes.
    /// </summary>
    public const string DefenseState = "DefenseState";
    public const string DefenseHitState = "DefenseHitState";

    // Clips
    public const string Idle = "Idle";
    public const string Walk = "Walk";
    public const string BoxingWalk = "BoxingWalk";
    public const string Run = "Run";
    public const string RunFast = "RunFast";
}
