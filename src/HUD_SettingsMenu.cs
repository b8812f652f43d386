using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class HUD_SettingsMenu : HUD_SteeringMenu_Settings
	{
		private void Start()
		{
			this.CalculateRects();
		}
	}
