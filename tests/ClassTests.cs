using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The chemistry, English and biology classes, and the rules of class results.
public class ClassTests : SchoolTest
{
	readonly ModeManager mode;

	public ClassTests()
	{
		mode = AppManager.Instance.ModeManager;
		mode.MainNum = mode.SideNum = -1;
	}

	// An NGUI button whose onClick calls the handler (on the popup, as its prefab's buttons do), clicked
	// as NGUI clicks it.
	static void Buttons<T>(T[] parts, Func<T, EventDelegate.Callback> handler) where T : Component
	{
		foreach (T c in parts) EventDelegate.Add(c.gameObject.AddComponent<UIButton>().onClick, handler(c));
	}

	static void Click(Component c) { c.SendMessage("OnClick"); }

	[Fact]
	public void ChemistryPoursElementsIntoTheAskedCompound()
	{
		var menu = Menu<TaskClassMenu>();
		Wire(menu, "bg", "labelName", "labelDes", "classArry:4");
		foreach (ClassItem item in menu.classArry) Wire(item, "labelNum", "labelName", "spriteArry:5", "select");
		var prefab = Dialog<DialogChemistry>();
		Wire(prefab, "labelInfo", "manager");
		ChemistryManager parts = prefab.manager;
		Wire(parts, "line:24", "black:9", "complete:3", "spriteTime", "bowlImg:3", "bowl:3", "simple:3", "compound:3");
		foreach (GameObject img in parts.bowlImg) img.AddComponent<TweenPosition>();
		foreach (ChemistryBowl bowl in parts.bowl) Wire(bowl, "labelNum");
		foreach (ChemistryCompound c in parts.compound) c.labelCompoundNum = Children(c.gameObject, "slot", 3).Select(slot => Child<UILabel>(slot, "num")).ToArray();
		ShellManager shell = StartGame(menu);
		shell.TaskClassMenu = menu;
		AppManager.Instance.StoreManager.gameData.ClassNum[0] = 2;
		shell.TaskClassPressed();
		Assert.Equal("CHEMISTRY", menu.labelName.text);
		Assert.Equal(new[] { true, true, false, false, false }, menu.classArry[0].spriteArry.Select(s => s.activeSelf));
		Assert.True(menu.classArry[0].select.gameObject.activeSelf);

		// Main mission 3 teaches the class with fixed tubes of 1, 2 and 3 and a compound of 1 A and 6 B.
		mode.MainNum = 3;
		shell.ShowDialogChemistry(0);
		var dialog = Popup<DialogChemistry>();
		ChemistryManager chem = dialog.manager;
		Buttons(chem.bowl, b => b.BowlClick);
		Buttons(chem.simple, b => b.SampleClick);
		Buttons(chem.compound, b => b.CompoundClick);
		Frames(1);
		Assert.Equal(new[] { "0/1", "0/2", "0/3" }, chem.bowl.Select(b => b.labelNum.text));
		Assert.Equal("0/6", chem.compound[0].labelCompoundNum[1].text);
		Assert.False(chem.compound[1].gameObject.activeSelf);

		// Tube 1 takes A and empties into the compound; tube 3 takes B and pours 2 into tube 2.
		Click(chem.bowl[0]); Click(chem.simple[0]); Click(chem.compound[0]);
		Click(chem.bowl[2]); Click(chem.simple[1]); Click(chem.bowl[1]);
		Assert.Equal("(B)1/3", chem.bowl[2].labelNum.text);
		Assert.Equal("(B)2/2", chem.bowl[1].labelNum.text);
		Click(chem.compound[0]);
		Click(chem.bowl[1]); Click(chem.compound[0]);
		Assert.Equal(new[] { "1/1", "3/6" }, chem.compound[0].labelCompoundNum.Take(2).Select(l => l.text));
		Assert.False(mode.GameIsOver);
		Click(chem.bowl[2]); Click(chem.simple[1]); Click(chem.compound[0]);
		Assert.Equal("6/6", chem.compound[0].labelCompoundNum[1].text);
		Assert.True(chem.complete[0].activeSelf);
		Assert.True(mode.ClassDone);
		Assert.True(mode.GameIsOver);
		Frames(20);
		Assert.True(dialog == null);
	}

	// The English class at level 0, opened and shown as DialogEnglish.Set does.
	EnglishManager English(out DialogEnglish dialog)
	{
		var word = (GameObject)Resources.Load("Mode/English/word");
		if (!word.GetComponent<EnglishWord>())
		{
			// A picked letter flies out of the lane.
			word.AddComponent<UISprite>();
			Wire(word.AddComponent<EnglishWord>(), "label");
			var fly = word.AddComponent<TweenPosition>();
			fly.from = fly.to = new Vector3(-400, 15, 0);
			fly.duration = 0.2f;
		}
		var prefab = Dialog<DialogEnglish>();
		Wire(prefab, "tutorial", "Manager");
		EnglishManager parts = prefab.Manager;
		parts.cache = new WordCache { MaxCount = 5 };
		Wire(parts, "labelInfo", "labelCurrent", "button:5");
		foreach (EnglishButton b in parts.button) { b.gameObject.AddComponent<UIButton>(); b.gameObject.SetActive(false); }
		StartGame().ShowDialogEnglish(0);
		Frames(20);
		dialog = Popup<DialogEnglish>();
		return dialog.Manager;
	}

	// Picks with its key each letter that reaches the box, after the first skip, until the class ends
	// or last letters have been seen; returns the letters seen.
	int PickLetters(EnglishManager english, int skip, int last = 1000)
	{
		int seen = 0;
		var inBox = new EnglishWord[0];
		for (int frame = 0; frame < 2000 && !mode.GameIsOver && seen < last; frame++)
		{
			var now = english.GetComponentsInChildren<EnglishWord>().Where(w => w.transform.localPosition.x > -150 && w.transform.localPosition.x < -20).ToArray();
			foreach (EnglishWord w in now.Except(inBox))
				if (++seen > skip) Input.PressKey(KeyCode.A + (w.label.text[0] - 'A'));
			inBox = now;
			Frames(1, 0.05f);
		}
		return seen;
	}

	[Fact]
	public void EnglishCountsTheLettersPickedInTheBox()
	{
		EnglishManager english = English(out _);
		Assert.True(mode.ClassPasue);
		Assert.False(english.button[4].gameObject.activeSelf);

		// Level 0 runs two rounds of 15 letters A to D; the first three pass unpicked.
		Assert.Equal(30, PickLetters(english, 3));
		// The box shows 26 of 29 when the last letter, picked, ends the class with 27 of 30.
		Assert.Equal("Current: 89%", english.labelCurrent.text);
		Assert.True(mode.GameIsOver);
		Assert.True(mode.ClassDone);
	}

	// Leaving the class (Back, then Yes in the query) fails it, however well it went so far.
	[Fact]
	public void LeavingTheEnglishClassFailsItAndKeepsTheTier()
	{
		GameData data = AppManager.Instance.StoreManager.gameData;
		mode.ClassNum = 2;
		EnglishManager english = English(out DialogEnglish dialog);
		PickLetters(english, 0, 4);
		// The query marks the class not done as it opens.
		mode.ClassDone = false;
		dialog.SendMessage("ExitClass");
		Assert.True(mode.GameIsOver);
		Assert.False(mode.ClassDone);
		AppManager.Instance.UpdateClassData();
		Assert.Equal(0, data.ClassNum[2]);
	}

	// A biology board as DialogBiology.Set lays it out, with each tile's row, column and kind (its book and symbol).
	(BiologyBook book, int row, int col, string kind)[] Biology(out BiologyManager biology)
	{
		for (int i = 0; i < 4; i++)
		{
			var book = (GameObject)Resources.Load("Mode/Biology/book" + i);
			if (book.GetComponent<BiologyBook>()) continue;
			book.AddComponent<UISprite>();
			Children(book, "o", 4);
			book.AddComponent<BiologyBook>();
		}
		var prefab = Dialog<DialogBiology>();
		Wire(prefab, "labelInfo", "manager");
		Wire(prefab.manager, "line:3", "spriteTime");
		ShellManager shell = StartGame();
		Frames(1);
		shell.ShowDialogBiology();
		Frames(1);
		biology = Popup<DialogBiology>().manager;
		return biology.GetComponentsInChildren<BiologyBook>().Select(b => (b, (int)Math.Round((96 - b.transform.localPosition.y) / 46),
			(int)Math.Round((b.transform.localPosition.x + 200) / 70), b.name + b.GetComponentsInChildren<Transform>().Skip(1).First(t => t.gameObject.activeSelf).name)).ToArray();
	}

	[Fact]
	public void BiologyLinksTwoMatchingTiles()
	{
		var tiles = Biology(out BiologyManager biology);
		Assert.Equal(56, tiles.Length);
		// The top row holds 8 tiles of 6 kinds, so two match, and they link around the board's edge.
		var pair = tiles.Where(t => t.row == 0).GroupBy(t => t.kind).First(g => g.Count() > 1).Take(2).ToArray();
		Click(pair[0].book);
		Assert.NotEqual(Color.white, pair[0].book.GetComponent<UISprite>().color);
		Click(pair[1].book);
		Assert.True(biology.line[0].gameObject.activeSelf);
		Frames(5);
		Assert.False(pair[0].book.gameObject.activeSelf);
		Assert.False(pair[1].book.gameObject.activeSelf);
		Assert.False(biology.line[0].gameObject.activeSelf);
		Assert.Equal(54, tiles.Count(t => t.book.gameObject.activeSelf));

		// The clock runs out: the class ends failed, the tiles go and the dialog closes.
		Frames(1200);
		Assert.True(mode.GameIsOver);
		Assert.False(mode.ClassDone);
		Assert.True(tiles.All(t => t.book == null));
		Assert.True(biology == null);
	}

	[Fact]
	public void BiologyLinksMatchingTilesOnlyAlongAFreePath()
	{
		var tiles = Biology(out BiologyManager biology);
		Func<int, int, BiologyBook> at = (r, c) => tiles.First(t => t.row == r && t.col == c).book;
		Action<BiologyBook, BiologyBook> link = (a, b) => { Click(a); Click(b); Frames(6); };

		// Different kinds never link; the selection is dropped.
		var top = tiles.Where(t => t.row == 0).ToArray();
		var odd = top.First(t => t.kind != top[0].kind);
		link(top[0].book, odd.book);
		Assert.True(top[0].book.gameObject.activeSelf && odd.book.gameObject.activeSelf);
		Assert.Equal(Color.white, top[0].book.GetComponent<UISprite>().color);

		// Clicking the selected tile again (after the half second a tile ignores clicks) deselects it.
		Click(top[0].book);
		Frames(6);
		Click(top[0].book);
		Assert.Equal(Color.white, top[0].book.GetComponent<UISprite>().color);

		// Inside the full board a path meets other tiles at once: two of a kind apart stay.
		var inner = tiles.Where(t => t.row > 0 && t.row < 6 && t.col > 0 && t.col < 7).GroupBy(t => t.kind).OrderByDescending(g => g.Count()).First().ToArray();
		var far = inner.SelectMany(a => inner.Where(b => Math.Abs(a.row - b.row) + Math.Abs(a.col - b.col) > 1).Select(b => (a, b))).First();
		link(far.a.book, far.b.book);
		Assert.True(far.a.book.gameObject.activeSelf && far.b.book.gameObject.activeSelf);

		// Two of a kind in the bottom row link below the board; the tiles above them drop a row.
		var pair = tiles.Where(t => t.row == 6).GroupBy(t => t.kind).First(g => g.Count() > 1).Take(2).ToArray();
		var above = at(5, pair[0].col);
		link(pair[0].book, pair[1].book);
		Frames(10);
		Assert.False(pair[0].book.gameObject.activeSelf || pair[1].book.gameObject.activeSelf);
		Assert.Equal(96 - 6 * 46, above.transform.localPosition.y, 1);
		Assert.Equal(96 - 1 * 46, at(0, pair[0].col).transform.localPosition.y, 1);
		Assert.False(mode.GameIsOver);
	}

	// Late in a class, five tiles left: two of a kind in the bottom rows, walled off below by a 4 and two 5s,
	// link over the top of the board, although the runs from the empty cells beside the first cross their way.
	[Fact]
	public void BiologyLinksOverRunsThatCrossTheWay()
	{
		var tiles = Biology(out BiologyManager biology);
		int[][] board = Enumerable.Range(0, 9).Select(_ => Enumerable.Repeat(-1, 10).ToArray()).ToArray();
		board[6][3] = board[7][8] = 3;
		board[7][3] = 4;
		board[6][5] = board[7][5] = 5;
		typeof(BiologyManager).GetField("numMap", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(biology, board);
		BiologyBook a = tiles.First(t => t.row == 5 && t.col == 2).book, b = tiles.First(t => t.row == 6 && t.col == 7).book;
		Click(a);
		Click(b);
		Frames(6);
		Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
	}

	[Fact]
	public void ClassResultRaisesTheTierAndPaysItsReward()
	{
		AppManager app = AppManager.Instance;
		GameData data = app.StoreManager.gameData;
		int strength = data.StrengthNum, exp = data.ExpNum;

		// A biology pass at tier 2 pays 3 strength and moves to tier 3.
		mode.ClassNum = 1;
		data.ClassNum[1] = 2;
		mode.ClassDone = true;
		app.UpdateClassData();
		Assert.Equal((1, 3, 3, strength + 3), (app.ClassRewardType, app.ClassRewardNum, data.ClassNum[1], data.StrengthNum));

		// A fail keeps the tier; only the first fail at a tier counts as first.
		mode.ClassDone = false;
		app.UpdateClassData();
		Assert.True(mode.ClassFirstFail);
		app.UpdateClassData();
		Assert.False(mode.ClassFirstFail);
		Assert.Equal((0, 100, 3, 3), (app.ClassRewardType, app.ClassRewardNum, data.ClassNum[1], data.LastClassNum[1]));

		// The briefing: passed tiers green, the current one red after a fail there, the rest hidden.
		var info = Obj("ClassInfo").AddComponent<ClassInfo>();
		Wire(info, "labelName", "labelDes", "progress:5");
		info.Set(1);
		Assert.Equal(new[] { Color.green, Color.green, Color.green, Color.red }, info.progress.Take(4).Select(p => p.color));
		Assert.False(info.progress[4].gameObject.activeSelf);

		// Past the fifth tier a pass pays 200 experience instead.
		mode.ClassNum = 3;
		data.ClassNum[3] = 5;
		mode.ClassDone = true;
		app.UpdateClassData();
		Assert.Equal((4, 5, exp + 200), (app.ClassRewardType, data.ClassNum[3], data.ExpNum));

		Restart();
		Assert.Equal(3, AppManager.Instance.StoreManager.gameData.ClassNum[1]);
		Assert.Equal(exp + 200, AppManager.Instance.StoreManager.gameData.ExpNum);
	}
}
