/*
 * Sends a click on an element source to the enclosing ChemistryManager's SampleClick with the
 * index from Reset.
 */
using UnityEngine;

public class ChemistrySample : MonoBehaviour
{
    private int id;
    private ChemistryManager Manager;

    // Use this for initialization
    void Start()
    {
        Manager = gameObject.GetFirstComponentUpward<ChemistryManager>();
    }
    public void Init(int id)
    {
        this.id = id;
    }
    public void SampleClick()
    {
        Manager.SampleClick(id);
    }
}
