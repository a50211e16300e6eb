using Xunit;

// The crime level follows the crime ratio (above 0, 30, 60: levels 1, 2, 3). Hurting a boy (or
// provoking the police) adds 5 up to 60, so boys alone never make level 3; hurting a girl, a teacher
// or a policeman sets 90 at once. The ratio holds while the police see the player and for 3 s
// after, then drains 10 a second.
public class CrimeTests : GameTest
{
	[Theory]
	[InlineData(E_EnemyType.SmartBoy, 1, 1)]
	[InlineData(E_EnemyType.BullyBoy, 7, 2)]
	[InlineData(E_EnemyType.SportBoss, 20, 2)]
	[InlineData(E_EnemyType.RichGirl, 1, 3)]
	[InlineData(E_EnemyType.Teacher, 1, 3)]
	public void HurtingRaisesTheLevel(E_EnemyType victim, int hits, int level)
	{
		var crime = new CrimeManager();
		for (int i = 0; i < hits; i++) crime.HandlerCrime(victim);
		crime.Update();
		Assert.Equal(level, crime.CrimeNum);
	}

	[Fact]
	public void LevelDrainsOnlyOnceThePlayerIsOutOfSight()
	{
		var crime = new CrimeManager();
		crime.HandlerCrime(E_CrimeType.ProvokePolice);
		crime.HandlerCrime(E_CrimeType.InjuryWoman);
		Run(crime, 5, true);
		Assert.Equal(90, crime.CrimeRatio);
		Assert.True(crime.IsShowCrim());
		Run(crime, 2.5f, false);
		Assert.Equal(3, crime.CrimeNum);
		Assert.True(crime.IsShowCrim());
		Run(crime, 4.5f, false);
		Assert.InRange(crime.CrimeRatio, 48, 52);
		Assert.Equal(2, crime.CrimeNum);
		Assert.False(crime.IsShowCrim());
		Run(crime, 6, false);
		Assert.Equal(0, crime.CrimeNum);
	}

	static void Run(CrimeManager crime, float seconds, bool seen)
	{
		for (int i = 0; i < seconds * 10; i++)
		{
			Frames(1);
			crime.SeePlayer = seen;
			crime.Update();
		}
	}
}
