using System.Linq;
using UnityEngine;
using Xunit;

// Talks with NPCs, line by line, each with its speaker; the last line hands play back.
public class TalkTests : SchoolTest
{
	// A mission's talk step: Wiky is spawned as the talk's NPC and the player held. Each tap on the box
	// goes on to the next line, on the other panel; the last line returns Wiky to the NPC cache, ends
	// the talk and frees the player.
	[Fact]
	public void TalkShowsEachLineWithItsSpeakerAndTheLastLineFreesThePlayer()
	{
		ComponentPlayer player = SchoolWith<ComponentEnemyBoy>(E_EnemyType.SmartBoy);
		GameObject wiky = GameManager.Instance.SpawnEnemy(2, player.transform.position + Vector3.forward, Quaternion.identity);
		bool ended = false;
		TalkMenu talk = ShellManager.Instance.TalkMenu;

		// Wiky's talk after the homework mission: Wiky, Shark, Wiky.
		ShellManager.Instance.ShowTalk(2, () => ended = true, wiky);
		player.SetUnActive();
		Assert.False(MonoInstance<UIPlaying>.Instance.View.activeSelf);
		Assert.True(talk.bg.activeSelf);
		Assert.True(talk.TalkObj[0].activeSelf);
		Assert.False(talk.TalkObj[1].activeSelf);
		Assert.Equal("Wiky", talk.labelName[0].text);
		Assert.Equal("Thanks for the homework! Could you walk me to the Mertica building?", talk.labelInfo[0].text);
		Assert.Equal(new[] { 5 }, Enumerable.Range(0, 8).Where(i => talk.NpcObj[i].activeSelf));

		talk.bg.SendMessage("OnClick");
		Assert.False(talk.TalkObj[0].activeSelf);
		Assert.True(talk.TalkObj[1].activeSelf);
		Assert.Equal("Shark", talk.labelName[1].text);
		Assert.Equal("Are the bullies waiting for you again?", talk.labelInfo[1].text);
		Assert.Equal(new[] { 0 }, Enumerable.Range(8, 8).Where(i => talk.NpcObj[i].activeSelf).Select(i => i - 8));

		talk.bg.SendMessage("OnClick");
		Assert.Equal("Wiky", talk.labelName[0].text);
		Assert.Equal("They always are. I feel safer with you around.", talk.labelInfo[0].text);
		Assert.True(wiky.activeSelf);
		Assert.True(player.Owner.BlackBoard.IsRest);
		Assert.False(ended);
		talk.bg.SendMessage("OnClick");
		Assert.False(wiky.activeSelf);
		Assert.True(ended);
		Assert.False(talk.bg.activeSelf);
		Assert.False(player.Owner.BlackBoard.IsRest);
		Assert.True(MonoInstance<UIPlaying>.Instance.Joystick.gameObject.activeSelf);
	}
}
