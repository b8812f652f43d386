/*
 * Gives scale factors from the current screen size to a 1920 by 1200 reference. For example, a
 * 960-pixel-wide screen gives getScaleX 0.5.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour
	{
		private const float orginalWidth = 1920f;

		private const float orginalHeight = 1200f;

		private static float scaleX = 1f;

		private static float scaleY = 1f;

		private void Start()
		{
		}

		private void Update()
		{
		}

		public static float getScaleX()
		{
			return Screen.width / LevelSettings.orginalWidth;
		}

		public static float getScaleY()
		{
			return Screen.height / LevelSettings.orginalHeight;
		}
	}
