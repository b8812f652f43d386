/*
 * Holds only a visibility flag, which is true at creation.
 */
using UnityEngine;

public class HUD_Live : MonoBehaviour
	{
		public bool visible = true;
	}
