/*
 * Asks AppManager's StorageManager one question per table and compares each answer with a fixed
 * table value, so a change to any table's contents fails here.
 */
using Xunit;

// Every game data table loads through AppManager's StorageManager and answers from it.
public class DataTableTests : GameTest
{
	[Fact]
	public void EveryTableLoadsAndAnswersPriceNameAndTalkLine()
	{
		StorageManager data = AppManager.Instance.StorageManager;
		Assert.Equal(1500, data.GetInventoryPrice(GlobeData.BatStartNum + 1));
		Assert.Equal(ECurrencyType.SOFT, data.GetInventoryType(GlobeData.HatStartNum + 3));
		Assert.Equal("Leather Gloves", data.GetInventoryName(GlobeData.GlovesStartNum));
		Assert.Equal("Energy Drink", data.GetVMName(1));
		Assert.Equal("Learn to Fight", data.GetMissionName(0));
		Assert.Equal(30, data.GetAiHealth(0, E_EnemyType.SmartBoy));
		Assert.Equal(2, data.GetPlayerLevel(200));
		// Talk lines come as an array per talk, each carrying its text and the speaking NPC's id.
		TalkText[] talk = data.GetTalkText(0);
		Assert.Equal("Welcome to Harrowth, Shark. I am your counselor.", talk[0].Text);
		Assert.Equal(5, talk[0].NpcId);
	}
}
