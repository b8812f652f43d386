using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class HUD_Clock : MonoBehaviour
	{
		public bool visible = true;
	}
