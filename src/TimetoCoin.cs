/*
 * Counts coin intervals from a last-award time, which is saved as a tick count under PrefsKey;
 * with no saved key the clock starts now. Update grants at most one interval per call, sending
 * OnAddMoney, and returns the time left until the next one.
 */
using UnityEngine;
using System;

public class TimetoCoin
{
	private GameObject Target;
	private string PrefsKey;
	private TimeSpan IntervalTime;
	private DateTime LastTime;

	public TimetoCoin(GameObject target, string prefsKey, TimeSpan interval)
	{
		Target = target;
		PrefsKey = prefsKey;
		IntervalTime = interval;

		if( PlayerPrefs.HasKey(PrefsKey) )
		{
			LastTime = new DateTime(long.Parse(PlayerPrefs.GetString(PrefsKey)));
		}
		else
		{
			LastTime = DateTime.Now;
		}
	}

	public TimeSpan Update()
	{
		if( LastTime + IntervalTime <= DateTime.Now )
		{
			LastTime += IntervalTime;
			Target.SendMessage("OnAddMoney");
		}
		return LastTime + IntervalTime - DateTime.Now;
	}

	public int Checkout()
	{
		// Counts whole intervals only: with 5-minute intervals and 17 minutes elapsed, n = 3,
		// LastTime moves 15 minutes, and 2 minutes carry toward the next coin.
		int n = (int)((DateTime.Now - LastTime).Ticks / IntervalTime.Ticks);
		LastTime += TimeSpan.FromTicks(IntervalTime.Ticks * n);
		SaveTime();
		return n;
	}

	public void SaveTime()
	{
		PlayerPrefs.SetString(PrefsKey, LastTime.Ticks.ToString());
	}

	public void SaveNowTime()
	{
		LastTime = DateTime.Now;
		SaveTime();
	}
}
