/*
 * A settings menu that computes its rectangles once, at Start.
 */
using UnityEngine;

public class HUD_SettingsMenu : HUD_SteeringMenu_Settings
	{
		private void Start()
		{
			this.CalculateRects();
		}
	}
