using System;

/// <summary>
/// My sale data.
/// </summary>
public class MySaleData
{
	/// <summary>
	/// The over time.
	/// </summary>
	public long OverTime;

	/// <summary>
	/// The daily time.
	/// </summary>
	public long DailyTime;

	/// <summary>
	/// The daily number.
	/// </summary>
	public int DailyNum;

	/// <summary>
	/// The is buy.
	/// </summary>
	public bool[] isBuy;

	/// <summary>
	/// The identifier.
	/// </summary>
	public int id;

	/// <summary>
	/// The number.
	/// </summary>
	public int num;

	/// <summary>
	/// The string.
	/// </summary>
	private string str;

	/// <summary>
	/// Initializes a new instance of the <see cref="MySaleData"/> class.
	/// </summary>
	public MySaleData()
	{
		// The rotating offer expires two days from now; dayTime is 864000000000 ticks, since one
		// tick is 100 ns and 86400 s × 10^7 = 864000000000.
		this.OverTime = System.DateTime.Now.Ticks + GlobeData.dayTime * 2L;
		// One purchase flag per rotating offer id 0 to 2; id 3 is the daily offer and is never
		// stored here.
		this.isBuy = new bool[3];
		this.id = 0;
		// Rounds down to the start of the current tick day and adds one day, so the daily offer
		// resets at the next day boundary (midnight of DateTime.Now's clock), not 24 hours from
		// now.
		this.DailyTime = (System.DateTime.Now.Ticks / GlobeData.dayTime + 1L) * GlobeData.dayTime;
		this.DailyNum = 0;
	}

	/// <summary>
	/// Determines whether this instance is show.
	/// </summary>
	/// <returns><c>true</c> if this instance is show; otherwise, <c>false</c>.</returns>
	public bool IsShow()
	{
		// num counts rotating offers bought; at 3 every offer is owned, so nothing is shown again.
		if (this.num == 3)
		{
			return false;
		}
		long ticks = System.DateTime.Now.Ticks;
		if (ticks > this.OverTime)
		{
			// With two bought only one offer is left, so instead of rotating, the window stays
			// closed for a day after expiry and then reopens for another two days.
			if (this.num == 2)
			{
				if (ticks - this.OverTime > GlobeData.dayTime)
				{
					this.OverTime = GlobeData.dayTime * 2L + ticks;
				}
				else
				{
					return false;
				}
			}
			else
			{
				// Steps to the next unbought id in cyclic order, for example id 2 tries 0 then 1;
				// if both are bought, id and OverTime stay unchanged.
				for (int i = 1; i <= 2; i++)
				{
					if (!this.isBuy[(this.id + i) % 3])
					{
						this.id = (this.id + i) % 3;
						this.OverTime = GlobeData.dayTime * 2L + ticks;
						break;
					}
				}
			}
		}
		// Also true after an expiry that found nothing to rotate to, so the caller shows the stale
		// offer.
		return true;
	}

	/// <summary>
	/// Determines whether this instance is daily.
	/// </summary>
	/// <returns><c>true</c> if this instance is daily; otherwise, <c>false</c>.</returns>
	public bool IsDaily()
	{
		long ticks = System.DateTime.Now.Ticks;
		if (ticks > this.DailyTime)
		{
			// Moves the reset to the next day boundary after now, not after the old reset, so a
			// missed day does not pile up extra resets.
			this.DailyTime = (ticks / GlobeData.dayTime + 1L) * GlobeData.dayTime;
			this.DailyNum = 0;
		}
		else if (this.DailyNum > 0)
		{
			// The daily offer is shown only until bought once per day; any DailyNum above zero
			// hides it.
			return false;
		}
		return true;
	}

	/// <summary>
	/// Remains the time.
	/// </summary>
	/// <returns>The time.</returns>
	public string RemainTime()
	{
		this.str = string.Empty;
		long ticks = System.DateTime.Now.Ticks;
		long timeSpan = this.OverTime - ticks;
		// Whole hours left; this is not capped at 24, so a fresh two-day window shows 47 or 48.
		int num = (int)(timeSpan / GlobeData.hourTime);
		// Minutes within the current hour, since hourTime is 60 × minuteTime; for example 90
		// minutes left gives "01:30".
		int num2 = (int)(timeSpan % GlobeData.hourTime / GlobeData.minuteTime);
		// Both fields are padded to two digits; a negative remainder after expiry is printed as
		// is, with a minus sign.
		if (num < 10)
		{
			this.str += "0";
		}
		this.str += num;
		this.str += ":";
		if (num2 < 10)
		{
			this.str += "0";
		}
		this.str += num2;
		return this.str;
	}

	/// <summary>
	/// Updates the sale data.
	/// </summary>
	public void UpdateSaleData(int id)
	{
		// id 3 is the daily offer; only its counter changes, and the rotation state is left alone.
		if (id == 3)
		{
			this.DailyNum++;
		}
		else
		{
			this.num++;
			// id must be 0 to 2 here, or indexing isBuy throws.
			this.isBuy[id] = true;
			// After the third purchase no offer is left to rotate to, so OverTime is left as it
			// was.
			if (this.num == 3)
			{
				return;
			}
			long ticks = System.DateTime.Now.Ticks;
			// The search starts from the bought id, not this.id, and the new window starts now for
			// a full two days.
			for (int i = 1; i <= 2; i++)
			{
				if (!this.isBuy[(id + i) % 3])
				{
					this.id = (id + i) % 3;
					this.OverTime = GlobeData.dayTime * 2L + ticks;
					break;
				}
			}
		}
	}
}
