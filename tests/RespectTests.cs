/*
 * Checks the respect menu against the saved respect of four groups, then the bands a single value
 * falls into. The menu test wires the menu's rows and the respect popups through Wire, starts the
 * game with the menu under ShellManager, sets RepuNum after one frame, and reads the row labels
 * and bar widths back. The popup and tutorial checks run on the same shell. The theory gives one
 * value to all four groups and reads one row and the level of one NPC type.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Respect with the school's groups; then the bands respect falls into.
public class RespectTests : SchoolTest
{
	/// <summary>
	/// Makes or reuses a row under parent and points its label and bar fields at children of those
	/// names.
	/// </summary>
	static RepuItem Item(GameObject parent, string name)
	{
		var item = Child<RepuItem>(parent, name);
		Wire(item, "labelName", "labelNum", "spriteProgress");
		return item;
	}

	[Fact]
	public void RespectMenuShowsEachGroupAndPopupsTellTheChange()
	{
		var menu = Menu<TaskRespectMenu>();
		Wire(menu, "bg");
		menu.repuArry = Enumerable.Range(0, 4).Select(i => Item(menu.gameObject, "Group" + i)).ToArray();
		Wire(Dialog<DialogRespect>(), "label", "bg:4");
		Dialog<DialogTutorialRespect>();
		StartGame(menu);
		ShellManager shell = ShellManager.Instance;
		shell.TaskRespectMenu = menu;
		Frames(1);
		// One value per row, in row order.
		AppManager.Instance.StoreManager.gameData.RepuNum = new[] { -250, 0, 700, 6000 };

		shell.TaskRespectPressed();
		Assert.True(menu.bg.activeSelf);
		Assert.Equal(new[] { "Nerds", "Bullies", "Jocks", "Preppies" }, menu.repuArry.Select(r => r.labelName.text));
		Assert.Equal(new[] { "Hatred -250/0", "Normal 0/5000", "Frendly 700/5000", "Worship 6000/20000" }, menu.repuArry.Select(r => r.labelNum.text));
		Assert.Equal(new[] { 49, 99, 237, 402 }, menu.repuArry.Select(r => r.spriteProgress.width));
		// Of the four values only 700 reads Frendly, so Police is checked against that band.
		Assert.Equal(E_GroupLevel.Frendly, AppManager.Instance.GetGroupLevel(E_EnemyType.Police));

		// Hitting a bully costs respect; the popup tells it and goes once it is in.
		shell.ShowDialogRespect(1, -2);
		DialogRespect shown = Popup<DialogRespect>();
		Assert.Equal("Bullies Respect -2", shown.label.text);
		// Only the face at index 1, the group passed in, is shown.
		Assert.Equal(new[] { false, true, false, false }, shown.bg.Select(b => b.activeSelf));
		Frames(1);
		Assert.Null(Popup<DialogRespect>());

		// The first time, play holds under the tutorial until the back key closes it.
		shell.ShowDialogTutorialRespect();
		Assert.True(Time.timeScale < 0.001f);
		Input.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Popup<DialogTutorialRespect>());
	}

	[Theory]
	[InlineData(E_EnemyType.SmartBoy, -501, E_GroupLevel.Hate, "Hatred -501/0", 8)]
	[InlineData(E_EnemyType.SmartGirl, -1, E_GroupLevel.Hate, "Hatred -1/0", 98)]
	[InlineData(E_EnemyType.BullyBoss, 499, E_GroupLevel.Normal, "Normal 499/5000", 197)]
	[InlineData(E_EnemyType.SportBoy, 500, E_GroupLevel.Frendly, "Frendly 500/5000", 198)]
	[InlineData(E_EnemyType.RichGirl, 4999, E_GroupLevel.Repect, "Repect 4999/5000", 395)]
	[InlineData(E_EnemyType.RichBoss, 5000, E_GroupLevel.Worship, "Worship 5000/20000", 396)]
	[InlineData(E_EnemyType.SportGirl, 20000, E_GroupLevel.Worship, "Worship 20000+", 498)]
	public void RespectFallsIntoBands(E_EnemyType type, int respect, E_GroupLevel level, string text, int width)
	{
		// Every entry gets the value, so whichever group the type maps to reads it.
		AppManager.Instance.StoreManager.gameData.RepuNum = new[] { respect, respect, respect, respect };
		RepuItem item = Item(new GameObject("RespectMenu"), "Group");
		item.Set((int)Utils.GetGroupType(type));

		Assert.Equal(level, AppManager.Instance.GetGroupLevel(type));
		Assert.Equal(text, item.labelNum.text);
		Assert.Equal(width, item.spriteProgress.width);
	}
}
