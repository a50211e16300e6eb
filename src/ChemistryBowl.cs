/*
 * Passes a click on a tube to the ChemistryManager found with GetFirstComponentUpward, tagged with
 * its Reset index.
 */
using UnityEngine;

public class ChemistryBowl : MonoBehaviour
{
    public UILabel labelNum;
    private ChemistryManager Manager;
    private int id;
    // Use this for initialization
    void Start()
    {
        Manager = gameObject.GetFirstComponentUpward<ChemistryManager>();
    }

    public void Init(int num)
    {
        id = num;
    }

    public void BowlClick()
    {
        Manager.BowlClick(id);
    }
}
