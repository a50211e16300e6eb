/*
 * Runs an FSMSystem that is created in Start. Each frame it calls the current state's Reason and
 * then Act, and SetTransition passes a transition to the machine.
 */
using UnityEngine;

public class GameControl : MonoInstance<GameControl>
{
    FSMSystem fsm;
    void Reset()
    {

    }

    public void SetTransition(Transition t)
    {
        Reset();
        fsm.PerformTransition(t);
    }

    // Use this for initialization
    public void Start()
    {
        MakeFSM();
    }

    // Update is called once per frame
    void Update()
    {
        // fsm is built in Start, which Unity runs before the first Update.
        fsm.CurrentState.Reason();
        fsm.CurrentState.Act();
    }

    void MakeFSM()
    {
        fsm = new FSMSystem();
    }
    float fTime = 0f;
    Transition delayTransition;
    System.Action delayAction;
}
