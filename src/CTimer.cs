/*
 * Frame-driven interval timer. UpdateTime adds Time.deltaTime and returns true on the call where
 * the interval is reached. A repeating timer then restarts from zero, while a one-shot timer
 * returns false until Repeat is called.
 */
using UnityEngine;

public class CTimer
{
	private float IntervalTime;
	private float NowTime;
	private bool AutoRepeat;
	private bool End;

	public CTimer(float interval, bool autoRepeat)
	{
		IntervalTime = interval;
		AutoRepeat = autoRepeat;
		NowTime = 0;
		End = false;
	}

	public bool UpdateTime()
	{
		if( End )
		{
			return false;
		}

		NowTime += Time.deltaTime;

		// Example: with an interval of 0.5 and frames of 0.2, the timer fires on the third call at
		// 0.6, and the extra 0.1 is dropped.
		if( NowTime >= IntervalTime )
		{
			if( AutoRepeat )
			{
				NowTime = 0;
			}
			else
			{
				End = true;
			}
			return true;
		}
		return false;
	}

	public void setIntervalTime(float interval)
	{
		IntervalTime = interval;
		NowTime = 0;
	}

	public void setAutoRepeat(bool autoRepeat)
	{
		AutoRepeat = autoRepeat;
	}

	public void Repeat(bool autoRepeat)
	{
		NowTime = 0;
		End = false;
		AutoRepeat = autoRepeat;
	}
}
