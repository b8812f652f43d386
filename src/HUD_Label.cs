/*
 * IsTouched reports whether any current touch position falls inside the given screen rectangle.
 */
using UnityEngine;

public class HUD_Label : MonoBehaviour
	{
		protected static bool IsTouched(Rect rect)
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (rect.Contains(Input.GetTouch(i).position))
				{
					return true;
				}
			}

			return false;
		}
	}
