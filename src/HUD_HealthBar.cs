/*
 * Shows the last awakened bar; Active also sets LevelCore.HEALTH_ACTIVE, even when no bar exists
 * to show.
 */
using UnityEngine;

public class HUD_HealthBar : MonoBehaviour
	{
		public bool visible = false;

		private static HUD_HealthBar INSTANCE;

		private void Awake()
		{
			HUD_HealthBar.INSTANCE = this;
		}

		public static void Show()
		{
			if (HUD_HealthBar.INSTANCE)
			{
				HUD_HealthBar.INSTANCE.visible = true;
			}
		}

		public static void Active()
		{
			LevelCore.HEALTH_ACTIVE = true;
			HUD_HealthBar.Show();
		}
	}
