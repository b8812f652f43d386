/*
 * A static visibility flag and bar value shared by every instance; the value is set as given,
 * without clamping.
 */
using UnityEngine;

public class HUD_CheckPointBar : MonoBehaviour
	{
		public static bool visible;

		public static float value;

		public static void Show()
		{
			HUD_CheckPointBar.visible = true;
		}

		public static void Hide()
		{
			HUD_CheckPointBar.visible = false;
		}

		public static void SetValue(float value)
		{
			HUD_CheckPointBar.value = value;
		}
	}
