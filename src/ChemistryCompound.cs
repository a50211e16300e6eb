/*
 * Passes a click on a compound panel to the ChemistryManager found upward, with its Reset index;
 * labelCompoundNum holds per-element labels.
 */
using UnityEngine;

public class ChemistryCompound : MonoBehaviour
{
    private ChemistryManager Manager;
    public UILabel[] labelCompoundNum;
    private int id;

    // Use this for initialization
    public void Init(int id)
    {
        this.id=id;

    }

    public void CompoundClick()
    {
        Manager.CompoundClick(id);
    }

    void Start()
    {
        Manager = gameObject.GetFirstComponentUpward<ChemistryManager>();
    }
    
}
