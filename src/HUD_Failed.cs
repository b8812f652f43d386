/*
 * Holds whether the failed screen shows; Show and Hide set it.
 */
using UnityEngine;

public class HUD_Failed : MonoBehaviour
	{
		public bool visible = false;

		public void Show()
		{
			this.visible = true;
		}

		public void Hide()
		{
			this.visible = false;
		}
	}
