/*
 * Keeps level time in a static field so other code can read it through static methods. Time counts
 * up normally, or down from 30 seconds in time-trial mode. It does not change while pause is set.
 */
using UnityEngine;

public class LevelClock : MonoBehaviour
	{
		public bool pause;

		private static float time = 0;

		private void Start()
		{
			time = 0;
			if (GameSettings.TIME_TRIAL)
			{
				time = 30f;
			}
		}

		private void Update()
		{
			if (this.pause)
			{
				return;
			}

			if (GameSettings.TIME_TRIAL)
			{
				time -= 1f * Time.deltaTime;
			}
			else
			{
				time += 1f * Time.deltaTime;
			}
		}

		public static float GetTime()
		{
			// Rounds to two decimals, so a time of 12.346 reads as 12.35.
			return Mathf.Round(time * 100) / 100;
		}

		public static long GetLongTime()
		{
			return (long) (time * 1000);
		}

		public static void AddExtraTime(int extraTime)
		{
			time += extraTime;
		}
	}
