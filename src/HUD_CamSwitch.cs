/*
 * A component holding only a visibility flag, on by default.
 */
using UnityEngine;

public class HUD_CamSwitch : MonoBehaviour
	{
		public bool visible = true;
	}
