using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class HUD_CamSwitch : MonoBehaviour
	{
		public bool visible = true;
	}
