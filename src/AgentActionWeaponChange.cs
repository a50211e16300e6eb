/// <summary>
/// Weapon change command carrying the weapon to switch to.
/// </summary>
public class AgentActionWeaponChange : AgentAction {

    public E_WeaponType NewWeapon;

    public AgentActionWeaponChange() : base(AgentActionFactory.E_Type.WeaponChange) {
    }
}
