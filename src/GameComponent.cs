/*
 * Base MonoBehaviour for game-mode listeners: it takes the GameManager on the same object and
 * subscribes its virtual hooks to that manager's blackboard, so subclasses override only the hooks
 * they need.
 */
using System;
using UnityEngine;

public class GameComponent : MonoBehaviour
{
    [NonSerialized]
    public GameManager Manager;

    public void Awake()
    {
        this.Manager = this.GetComponent<GameManager>();

        // The scene handler is registered in Awake, ahead of the others, so scene changes raised
        // before this component's Start still reach it.
        this.Manager.BlackBoard.ModeHandlerScene += new GameBlackBoard.GameModeHandler(this.HandleModeScene);
    }

	/// <summary>
	/// A subclass that overrides Start must call base.Start, or it never receives enter, leave,
	/// start or normal-init events.
	/// </summary>
	public virtual void Start() 
    {
        this.Manager.BlackBoard.ModeHandlerEnter += new GameBlackBoard.GameModeHandler(this.HandleModeEnter);
        this.Manager.BlackBoard.ModeHandlerLeave += new GameBlackBoard.GameModeHandler(this.HandleModeLeave);
        this.Manager.BlackBoard.ModeHandlerStart += new GameBlackBoard.GameModeHandler(this.HandleModeStart);

        this.Manager.BlackBoard.InitHandlerNomal += new GameBlackBoard.InitHandler(this.InitNormal);
	}

    public virtual void HandleModeScene(GameMode mode)
    {
    }

    public virtual void HandleModeLeave(GameMode mode)
    {
    }

    public virtual void HandleModeEnter(GameMode mode)
    {
    }

    public virtual void HandleModeStart(GameMode mode)
    {
    }

    public virtual void InitNormal()
    {
    }
}
