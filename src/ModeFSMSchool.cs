/// <summary>
/// Registers the school scene's fifteen mode states, each built with the shared GameManager, and
/// makes Normal the default state that ModeFSM falls back to when a mode finishes.
/// </summary>
public class ModeFSMSchool : ModeFSM
{
    public ModeFSMSchool(GameManager manager)
        : base(manager)
    {
    }

    public override void Initialize()
    {
        // Dictionary.Add throws on a duplicate key, so Initialize can run only once per instance.
        ModeStates.Add(E_GameMode.Normal, new ModeNormal(Manager));
        ModeStates.Add(E_GameMode.Collect, new ModeCollect(Manager));
        ModeStates.Add(E_GameMode.Move, new ModeMove(Manager));
        ModeStates.Add(E_GameMode.Stolen, new ModeStolen(Manager));
        ModeStates.Add(E_GameMode.Run, new ModeRun(Manager));
        ModeStates.Add(E_GameMode.Game, new ModeGame(Manager));
        ModeStates.Add(E_GameMode.Basketball, new ModeBasketball(Manager));
        ModeStates.Add(E_GameMode.Chemistry, new ModeChemistry(Manager));
        ModeStates.Add(E_GameMode.Biology, new ModeBiology(Manager));
        ModeStates.Add(E_GameMode.English, new ModeEnglish(Manager));
        ModeStates.Add(E_GameMode.Sling, new ModeSling(Manager));
        ModeStates.Add(E_GameMode.Attack, new ModeAttack(Manager));
        ModeStates.Add(E_GameMode.FightClub, new ModeFightClub(Manager));
        ModeStates.Add(E_GameMode.Talk, new ModeTalk(Manager));
        ModeStates.Add(E_GameMode.Tutorial, new ModeTutorial(Manager));

        // Must come after Normal is registered; base.Initialize has an empty body.
        DefaultModeState = ModeStates[E_GameMode.Normal];

        base.Initialize();
    }
}
