/*
 * Exercises the event system. Start hooks Activate to an EventTarget before initializing it, then
 * sets the game event End to true. Activate only prints a debug line.
 */
using LuaInterface;
using UnityEngine;

public class DialogTest : MonoBehaviour
{
     
    public EventTarget onEvents = new EventTarget();
    public EventSender setEventA = new EventSender();
    public EventSender setEventB = new EventSender();

    void Start()
    {
       
        onEvents.OnActivate += new EventTarget.ActivateDelegate(
                Activate);
        onEvents.Initialize();
       GameEventsManager.Instance.GameEvents.Update("End", GameEvents.E_State.True);
    }
    void Activate()
    {
        print("fuck");

    }
	// Update is called once per frame
	void Update () {
	    
	}
}
