using UnityEngine;

/// <summary>
/// Globe data.全局数据
/// </summary>
public class GlobeData
{
	/// <summary>
	/// Static flag with no persistence here, so it resets to false on every launch and is not saved
	/// to preferences.
	/// </summary>
	public static bool isFirstInstallShowDaily = false;

	/// <summary>
	/// Starts true on every launch; nothing in this file clears it, so any once-per-run check must
	/// set it false itself.
	/// </summary>
	public static bool isFirst = true;

	/// <summary>
	/// The enemy identifier.
	/// 0.雅各 1.王博 2.贝尔 3.劳拉 4.Andrew 5.Wiky 6.Stephen 7.邦比 8.杰奥 9.泰迪 10.吉米 11.力克大 12.杰森
	/// </summary>
	public static readonly int[] EnemyId = new int[]{ 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };

	/// <summary>
	/// The talk enemy identifier.
	/// NowPlayerLoveTalkID
	/// </summary>
	public static readonly int[] TalkEnemyId = new int[]{ -1, 9, 4, 3, 8, 0, 6, 10 };

	/// <summary>
	/// The extra property number.补充品种类
	/// </summary>
	public static readonly int ExtraPropNum = 26;

	/// <summary>
	/// The maximum speed.
	/// </summary>
	public static readonly float MaxSpeed = 10f;

	/// <summary>
	/// The maximum speed of the normal.
	/// </summary>
	public static readonly float NormalMaxSpeed = 6f;

	/// <summary>
	/// The nor speed.
	/// </summary>
	public static readonly float NorSpeed = 4f;

	/// <summary>
	/// The talk English class.
	/// </summary>
	public static readonly string[] EnglishClass = new string[]
	{
		"HISTORY JUST LIKE A WHEEL",
		"WELCOM TO HARROWTH ",
		"DO YOU LIKE DOODLE",
		"ITS A PERFECT DAY",
		"BULLY IS NOT RIGHT",
		"LISTEN CAREFULLY",
		"CLASSY AND FABULOUS",
		"ADVERSITY DOES TEACH PEOPLE",
		"CONFIDENCE AND SMILE",
		"USE YOUR BRAIN AND DONT STOP",
		"BEING SINGLE DOESNT MEAN COOL",
		"DARKNESS LOST NUMBER",
		"MAKE GIRLS SCREAM",
		"USE YOUR SLINGSHOT WELL",
		"DONT TRY TO AGAINST VIOLENCE",
		"CONTRACTORS RAN THE WAR FOR PROFIT",
		"CHEMISTRY WILL OPEN IT",
		"BRIBE SECURITY GOOD CHOICE",
		"FOR OUR FRIENDSHIP",
		"FOLLOW YOUR HEART OR FEELING",
		"LIFE IS A KIND OF PRESSURE"
	};

	/// <summary>
	/// The portal scene arry.
	/// </summary>
	public static int[][] PortalSceneArry = new int[][]
	{
		new int[]{ 1, 5, 4, 3 },
		new int[]{ 0, 2 },
		new int[]{ 1 },
		new int[1],
		new int[1]
	};

	/// <summary>
	/// The portal identifier arry.
	/// </summary>
	public static int[][] PortalIdArry = new int[][]
	{
		new int[4],
		new int[2],
		new int[]{ 1 },
		new int[]{ 3 },
		new int[]{ 2 }
	};

	/// <summary>
	/// The talk group.
	/// </summary>
	public static int[] TalkGroup = new int[]
	{
		0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 3, 3, 4, 4, 4, 5, 6, 6, 6, 6, 7, 8, 8, 8, 8, 8, 9, 9, 9,
		10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 11, 11, 11, 11, 12, 13, 13, 13, 14, 14, 14, 14, 15, 15, 15, 15, 15, 15, 15, 16, 16, 16, 16,
		16, 16, 16, 16, 17, 17, 18, 18, 18, 18, 18, 18, 18, 18, 18, 18, 19, 19, 19, 19, 20, 20, 20, 21, 21, 21, 21, 21, 21, 21, 21, 22, 22, 22, 22, 22, 22, 22, 22, 22,
		22, 23, 24, 24, 24, 24, 25, 25, 25, 26, 26, 26, 26, 26, 27, 27, 28, 28, 28, 28, 28, 28, 29, 29, 29, 29, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 31, 31, 32, 32, 33, 33, 33, 34, 34, 35, 35, 36, 37, 37, 37, 37, 37, 37, 37, 38, 38
	};

	/// <summary>
	/// The talk npc I.
	/// </summary>
	public static int[] TalkNpcID = new int[]{
		5, 5, 1, 5, 5, 6, 3, 6, 3, 1, 3, 1, 6, 1, 6, 6, 1, 6, 1, 6, 
		5, 6, 1, 6, 1, 6, 6, 1, 6, 1, 6, 3, 1, 3, 3, 1, 3, 1, 3, 1, 
		3, 1, 3, 1, 3, 1, 4, 1, 4, 4, 3, 1, 3, 5, 1, 5, 1, 3, 1, 3, 
		1, 3, 1, 3, 4, 1, 4, 1, 4, 1, 4, 1, 4, 1, 1, 4, 1, 4, 1, 4, 
		1, 4, 1, 4, 6, 1, 6, 1, 6, 1, 6, 4, 1, 4, 1, 4, 1, 4, 1, 4, 
		1, 4, 1, 4, 1, 4, 1, 4, 1, 4, 2, 1, 2, 1, 2, 1, 2, 7, 7, 1, 
		7, 1, 7, 1, 7, 7, 1, 7, 1, 7, 7, 1, 7, 1, 7, 1, 7, 1, 7, 1, 
		7, 1, 7, 1, 7, 7, 1, 7, 1, 3, 3, 1, 4, 1, 4, 4, 1, 7, 1, 7, 
		8, 8, 1, 8, 1, 8, 1, 8, 1
	};

	/// <summary>
	/// The talk npc name.
	/// </summary>
	public static string[] TalkNpcName = new string[]
	{
		"Shark", "Tony", "Bally", "Laura", "Counselor", "Wiky", "Stephen", "Nucky"
	};

	/// <summary>
	/// The group name.
	/// </summary>
	public static readonly string[] GroupName = new string[]
	{
		"Nerds", "Bullies", "Jocks", "Preppies", "All"
	};

	/// <summary>
	/// The main number length.任务数
	/// </summary>
	public static int MainNumLen = 23;

	/// <summary>
	/// The side number length.支线数
	/// </summary>
	public static int SideNumLen = 18;

	/// <summary>
	/// The task number length.剧情任务
	/// </summary>
	public static int TaskNumLen = 38;

	/// <summary>
	/// The length of the class number.
	/// </summary>
	public static int ClassNumLen = 4;

	/// <summary>
	/// The length of the weapon number.(解锁武器数x2)
	/// </summary>
	public static int WeaponNumLen = 22;

	/// <summary>
	/// The weapon collect number.
	/// </summary>
	public static int WeaponCollectNum = 20;

	/// <summary>
	/// The bat start number.
	/// </summary>
	public static int BatStartNum = 0;

	/// <summary>
	/// The slingshot start number.
	/// </summary>
	public static int SlingStartNum = 16;

	/// <summary>
	/// The hat start number.
	/// </summary>
	public static int HatStartNum = 11;

	/// <summary>
	/// The gloves start number.
	/// </summary>
	public static int GlovesStartNum = 6;

	/// <summary>
	/// The length of the vending machine number.
	/// </summary>
	public static int VMNumLen = 9;

	/// <summary>
	/// The group number.
	/// </summary>
	public static int GroupNum = 4;

	/// <summary>
	/// The main number unlock flag.
	/// </summary>
	public static int[] MainLockNum = new int[]{ 6, 10, 14, 18 };

	/// <summary>
	/// The side number unlock flag.
	/// </summary>
	public static int[] SideStepNum = new int[]{ 5, 10, 14, 18 };

	/// <summary>
	/// The class number unlock flag.
	/// </summary>
	public static int[] ClassLockNum = new int[]{ 4, 5, 6, 7, 8 };

	/// <summary>
	/// The task step for unlock class or multiple players.
	/// </summary>
	public static int UnLockCollect = 4;

	/// <summary>
	/// The task goal.
	/// </summary>
	public static readonly string[] TaskGoal = new string[]
	{
		"Null",
		"Take Chemistry homework back",
		"Escort Wiky to Mertica Building",
		"Buy a Red Flower for Wiky",
		"Knock down all the enemies",
		"Win Laura in the race",
		"Shooting target through slingshot",
		"Null",
		"Knock Laura down",
		"Escort Wiky to DORM",
		"Resist 3 wave PREPPIES attacks",
		"Knock Richard Harrow down",
		"Bringing Classroom Wine to Tony",
		"Win Stephen in the race",
		"Knock Jordan down",
		"Shoot 20 balls",
		"knock Bally down",
		"Knock Laura down",
		"Knock Stephen down",
		"Knock Nucky down",
		"Resist 2 wave NERDS attacks",
		"Win the race",
		"Steal Uxxxxwxxr from GIRL'S ROOM",
		"Collect 8 pages of Biological homework",
		"Escort Wesler to toilet",
		"Knock all BULLIES down",
		"Win 2000 scores",
		"Resist 3 wave PREPPIES attacks",
		"Shoot 10 targets via slingshot",
		"Win 1000 scores",
		"Resist 3 wave PREPPIES attacks",
		"Collect 4 chocolates from the garden",
		"Steal the test paper from 1st floor",
		"Knock 5 BULLIES down",
		"Resist 2 wave JOCKS attacks",
		"Collect 5 footballs from the ground",
		"Win the race",
		"Shoot 20 balls"
	};

	/// <summary>
	/// The first completion condition.
	/// </summary>
	public static readonly string[] TaskFirstGoal = new string[]
	{
		string.Empty,
		"Knock 2 BULLIES down",
		"Wiky is over 80% health",
		"Finish within 30 seconds",
		"Dodge more than 5 times",
		"Finish within 58 seconds",
		"Shoot less than 3 wrong target",
		string.Empty,
		"Knock Laura down without bat",
		"Wiky is over 80% health",
		"Shark is over 90% health",
		"Finish within 40 seconds",
		"Finish within 100 seconds",
		"Finish within 100 seconds",
		"Use slingshot shoot Jordan 3 times",
		"More than 60% hit rate",
		"Shark is over 90% health",
		"Shark is over 90% health",
		"Shark is over 90% health",
		"Shark is over 90% health",
		"Shark is over 80% health",
		"Finish within 100 seconds",
		"Finish within 100 seconds",
		"Finish within 100 seconds",
		"Wesler is over 90% health",
		"Finish within 100 seconds",
		"More than 60% hit rate",
		"Shark is over 90% health",
		"More than 60% hit rate",
		string.Empty,
		"Shark is over 90% health",
		"Finish within 100 seconds",
		"Finish within 100 seconds",
		"Finish within 100 seconds",
		"Shark is over 90% health",
		"Finish within 100 seconds",
		"Non-stop in the race",
		"More than 60% hit rate"
	};

	/// <summary>
	/// The second completion condition.
	/// </summary>
	public static readonly string[] TaskSecondGoal = new string[]
	{
		string.Empty,
		string.Empty,
		"Shark is over 80% health",
		string.Empty,
		string.Empty,
		"Non-stop in the race",
		"Finish within 100 seconds",
		string.Empty,
		"Finish within 30 seconds",
		"Shark is over 80% health",
		string.Empty,
		string.Empty,
		string.Empty,
		"Non-stop in the race",
		"More than 60% hit rate",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"Non-stop in the race",
		"No one hurts you",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		"Less than 5 wrong targets",
		string.Empty,
		string.Empty,
		string.Empty,
		"No one hurts you",
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty,
		string.Empty
	};

	/// <summary>
	/// The task description.
	/// </summary>
	public static readonly string[] TaskDes = new string[]
	{
		"Learn how to fight",
		"Help Wiky and take Wiky's Chemistry homework back from the boy's DORM.",
		"Wiky is afraid of the bully. He wants you to accompany him to the Mertica building.",
		"Buy a flower for Wiky. Who knows what he wants.",
		"Bally tries to provoke you. How about knocking him and his friends down?",
		"Bally told you that Laura has a Slingshot. You can get it if you win the race with Laura.",
		"You already have a slingshot. Use it to punish NERDS.",
		"Your counselor wants to chat with you.",
		"Lara seems to be trying to challenge you.",
		"Laura needs your help. ",
		"You were noticed by Laura's followers, be careful! ",
		"Laura wants you to knock BULLIES BOSS Richard Harrow down.",
		"Bring the wine in the classroom to Tony.",
		"One of JOCKS Stephen wants to see you. ",
		"Knock down JOCKS's BOSS Jordan.",
		"Stephen likes to talk to you...",
		"Defeat Bally and BULLIES.",
		"Defeat Laura and PREPPIES.",
		"Defeat Stephen and JOCKS.",
		"Defeat Nucky and finish all of it.",
		"To be strong and wise, they are equally important. Resist 2 waves NERDS's crazy attack.",
		"Do you like to run in the morning, try it?",
		"NERDS gona will be worried because their favorite things are not enough. you will help them steal things.",
		"Collect 8 pages of Biological homework.",
		"Escort Wesler to the toilet. They always need heroes like you.",
		"BULLIES is known for his violence and poor fighting skills",
		"To win a basketball match of more than 2000 points.",
		"Help BULLIES to resist PREPIES' 2 wave attacks.",
		"Shoot 10 targets through the slingshot just for fun!",
		"It will win more than 1000 points in a small racing car game.",
		"PREPPIES is good at boxing. You have to knock them down.",
		"Some people have hidden some chocolates in the garden and found two of them.",
		"Steal papers from the first floor. Everyone needs it.",
		"Now is the time to punish BULLIES. We have to knock down 5 of them. ",
		"JOCKS do exercise everyday. They are strong.",
		"These muggles always throw balls everywhere. Take back 5 balls.",
		"Do you have the ability to win playground racing?",
		"Shooting 20 balls in a basketball match."
	};

	/// <summary>
	/// The one day time.一天进制
	/// </summary>
	public static long dayTime = 864000000000L;

	/// <summary>
	/// The one hour time.
	/// </summary>
	public static long hourTime = 36000000000L;

	/// <summary>
	/// The minute time.
	/// </summary>
	public static long minuteTime = 600000000L;

	/// <summary>
	/// The ads time.
	/// </summary>
	public static int adsTime = 60;
}
