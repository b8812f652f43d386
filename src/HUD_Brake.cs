/*
 * Brake power is 1 while any touch lies in the brakeRect of the last awakened instance, else 0.
 */
using UnityEngine;

public class HUD_Brake : HUD_Label
	{
		public bool visible = true;

		public Rect brakeRect;

		private static HUD_Brake INSTANCE;

		private void Awake()
		{
			HUD_Brake.INSTANCE = this;
		}

		public static float GetPower()
		{
			return HUD_Brake.INSTANCE && HUD_Label.IsTouched(HUD_Brake.INSTANCE.brakeRect) ? 1f : 0f;
		}
	}
