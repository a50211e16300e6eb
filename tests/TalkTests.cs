using System.Linq;
using UnityEngine;
using Xunit;
using static MissionTests;

// Job 23: talks with NPCs, line by line, each with its speaker; the last line hands play back.
public class TalkTests : SchoolTest
{
	// The talk box as the scene holds it: two panels of eight portraits, the bubble and the backdrop.
	static TalkMenu TalkBox(GameObject parent)
	{
		GameObject box = Child(parent, "TalkMenu");
		for (int i = 0; i < 2; i++)
		{
			GameObject panel = Child(box, "Talk" + i);
			Child<UILabel>(panel, "LabelInfo");
			Child<UILabel>(panel, "LabelName");
			Objs(Child(panel, "bg"), "Npc", 8);
		}
		Child<UILabel>(Child(box, "Talk2"), "Label");
		Child(box, "bg");
		return box.AddComponent<TalkMenu>();
	}

	[Fact]
	public void TalkShowsEachLineWithItsSpeakerOnAlternatePanels()
	{
		TalkMenu talk = null;
		ShellManager shell = Shell(s => s.TalkMenu = talk = TalkBox(s.gameObject));
		MiniMap();
		UIPlaying hud = HudParts();
		bool ended = false;

		// Wiky's talk after the homework mission: Wiky, Shark, Wiky.
		shell.ShowTalk(2, () => ended = true, new GameObject("Wiky"));
		Assert.False(hud.View.activeSelf);
		Assert.True(talk.bg.activeSelf);
		Assert.True(talk.TalkObj[0].activeSelf);
		Assert.False(talk.TalkObj[1].activeSelf);
		Assert.Equal("Wiky", talk.labelName[0].text);
		Assert.Equal("Thanks for the homework! Could you walk me to the Mertica building?", talk.labelInfo[0].text);
		Assert.Equal(new[] { 5 }, Enumerable.Range(0, 8).Where(i => talk.NpcObj[i].activeSelf));

		// Each tap on the box goes on to the next line, on the other panel.
		shell.gameObject.SendMessage("AddTalkDialog");
		Assert.False(talk.TalkObj[0].activeSelf);
		Assert.True(talk.TalkObj[1].activeSelf);
		Assert.Equal("Shark", talk.labelName[1].text);
		Assert.Equal("Are the bullies waiting for you again?", talk.labelInfo[1].text);
		Assert.Equal(new[] { 0 }, Enumerable.Range(8, 8).Where(i => talk.NpcObj[i].activeSelf).Select(i => i - 8));

		shell.gameObject.SendMessage("AddTalkDialog");
		Assert.Equal("Wiky", talk.labelName[0].text);
		Assert.Equal("They always are. I feel safer with you around.", talk.labelInfo[0].text);
		Assert.False(ended);
	}

	// A mission's talk step: Wiky is spawned as the talk's NPC and the player held; the last line
	// returns Wiky to the NPC cache, ends the talk and frees the player.
	[Fact]
	public void LastLineReturnsTheNpcAndFreesThePlayer()
	{
		Saved(22);
		StartGame();
		ComponentPlayer player = LoadSchool();
		EnemyPrefab<ComponentEnemyBoy>(E_EnemyType.SmartBoy);
		Play(0.5f);
		GameObject wiky = GameManager.Instance.SpawnEnemy(2, player.transform.position + Vector3.forward, Quaternion.identity);
		bool ended = false;
		ShellManager.Instance.ShowTalk(2, () => ended = true, wiky);
		player.SetUnActive();

		GameObject box = ShellManager.Instance.TalkMenu.bg;
		box.SendMessage("OnClick");
		box.SendMessage("OnClick");
		Assert.True(wiky.activeSelf);
		Assert.True(player.Owner.BlackBoard.IsRest);
		box.SendMessage("OnClick");
		Assert.False(wiky.activeSelf);
		Assert.True(ended);
		Assert.False(box.activeSelf);
		Assert.False(player.Owner.BlackBoard.IsRest);
		Assert.True(MonoInstance<UIPlaying>.Instance.Joystick.gameObject.activeSelf);
	}
}
