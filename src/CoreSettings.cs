/*
 * Keeps the active level number (−1 until set) and a scale; scaleY multiplies by the scale, which
 * is 1 until init copies it from LevelSettings.
 */
using UnityEngine;

public class CoreSettings
	{
		private static int activeLevel = -1;

		private static float scale = 1f;

		public static int GetActiveLevel()
		{
			return CoreSettings.activeLevel;
		}

		public static void SetActiveLevel(int level)
		{
			CoreSettings.activeLevel = level;
		}

		public static void init()
		{
			CoreSettings.scale = LevelSettings.getScaleY();
		}

		public static float scaleY(float value)
		{
			return value * CoreSettings.scale;
		}
	}
