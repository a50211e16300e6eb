using System;
using System.IO;
using UnityEngine;
using Xunit;

// A target reacts when its named game event is set to its state.
public class GameEventTests : GameTest
{
	[Theory]
	[InlineData("End", GameEvents.E_State.True, 1)] // DialogTest sets "End" to true when it starts
	[InlineData("Start", GameEvents.E_State.True, 0)] // another event's name
	[InlineData("End", GameEvents.E_State.False, 0)] // waits for another state
	public void TargetReactsToItsEventOnly(string name, GameEvents.E_State state, int reactions)
	{
		var dialog = new GameObject("DialogTest").AddComponent<DialogTest>();
		dialog.onEvents.Name = name;
		dialog.onEvents.State = state;
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Frames(1);
			GameEventsManager.Instance.GameEvents.Update("Other", GameEvents.E_State.True);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Equal(reactions, log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
	}
}
