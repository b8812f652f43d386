/*
 * A component with one visibility flag that starts out true.
 */
using UnityEngine;

public class HUD_Clock : MonoBehaviour
	{
		public bool visible = true;
	}
