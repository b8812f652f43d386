/*
 * Pedal power is 1 while a touch lies in pedalRect, else 0. After Reset it stays 0 until the pedal
 * is released and pressed again, and each nonzero read calls LevelCore.StartClock.
 */
using UnityEngine;

public class HUD_Accelerate : HUD_Label
	{
		public bool visible = true;

		public Rect pedalRect;

		private static HUD_Accelerate INSTANCE;

		private static bool waitForNewTouch;

		private void Awake()
		{
			HUD_Accelerate.INSTANCE = this;
		}

		public static float GetPower()
		{
			if (!HUD_Accelerate.INSTANCE || !HUD_Label.IsTouched(HUD_Accelerate.INSTANCE.pedalRect))
			{
				HUD_Accelerate.waitForNewTouch = false;
				return 0f;
			}

			if (HUD_Accelerate.waitForNewTouch)
			{
				return 0f;
			}

			LevelCore.StartClock();
			return 1f;
		}

		public static void Reset()
		{
			HUD_Accelerate.waitForNewTouch = true;
		}
	}
