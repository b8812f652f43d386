/*
 * An end-of-level screen flag: Show sets it on one instance, and SHOW_FALSE clears it on the last
 * awakened one.
 */
using UnityEngine;

public class HUD_EndLevel : MonoBehaviour
	{
		public bool visible = false;

		private static HUD_EndLevel INSTANCE;

		private void Awake()
		{
			HUD_EndLevel.INSTANCE = this;
		}

		public void Show()
		{
			this.visible = true;
		}

		public static void SHOW_FALSE()
		{
			if (HUD_EndLevel.INSTANCE)
			{
				HUD_EndLevel.INSTANCE.visible = false;
			}
		}
	}
