using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class HUD_Live : MonoBehaviour
	{
		public bool visible = true;
	}
