/*
 * Counts frame time toward a repeating period. Each Update call adds Time.deltaTime and returns
 * true once the total reaches SecondsToTick, keeping the leftover so later ticks stay on schedule.
 * Reset or ResetStartWithTick sets the period and enables the timer.
 */
using UnityEngine;

public class Timer {
	float secondsElapsed;
	float tickSeconds;

	int timesTickedSinceReset;

	public int TimesTicked {
		get{ return timesTickedSinceReset; }
	}

	public bool hasTickedOnce;
	public bool enabledFlag;

	public float SecondsToTick {
		get{ return tickSeconds; }
		set{ tickSeconds = value; }
	}

	public float ParcentComplete
	{
		get { return Mathf.Clamp(secondsElapsed / tickSeconds, 0f, 1f); }
	}

	public void Reset(float tickSeconds) {
		this.tickSeconds = tickSeconds;
		this.secondsElapsed = 0;
		this.hasTickedOnce = false;
		enabledFlag = true;
		timesTickedSinceReset = 0;
	}

	/// <summary>
	/// Starting the elapsed time at the full period makes the next Update tick straight away.
	/// </summary>
	public void ResetStartWithTick(float tickSeconds) {
		this.tickSeconds = tickSeconds;
		this.secondsElapsed = tickSeconds;
		this.hasTickedOnce = false;
		enabledFlag = true;
	}

	public void Restart () {
		hasTickedOnce = false;
		secondsElapsed = 0;
	}

	/// <summary>
	/// With a period of 1.0, elapsed 0.95 and a frame of 0.1, the total reaches 1.05, so the call
	/// returns true and keeps 0.05. Each call ticks at most once, even after a long frame.
	/// </summary>
	public bool Update() {

		secondsElapsed += Time.deltaTime; 

		if (this.secondsElapsed >= tickSeconds) {
			secondsElapsed = secondsElapsed - tickSeconds;
			if (! hasTickedOnce) {
				hasTickedOnce = true;
			}

			this.timesTickedSinceReset++;

			return true;
		}
		return false;
	}
}
