/*
 * Steering comes from the first touch in wheelRect: its offset from the centre over half the
 * width, clamped to −1..1. With x 1520 and width 400, a touch at x 1820 gives 0.5; no touch gives
 * 0.
 */
using UnityEngine;

public class HUD_SteerWheel : MonoBehaviour
	{
		public bool visible = true;

		public Rect wheelRect;

		private static HUD_SteerWheel INSTANCE;

		private void Awake()
		{
			HUD_SteerWheel.INSTANCE = this;
		}

		public static float GetAngle()
		{
			if (!HUD_SteerWheel.INSTANCE)
			{
				return 0f;
			}

			Rect rect = HUD_SteerWheel.INSTANCE.wheelRect;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Vector2 position = Input.GetTouch(i).position;
				if (rect.Contains(position))
				{
					return Mathf.Clamp((position.x - rect.x - rect.width / 2f) / (rect.width / 2f), -1f, 1f);
				}
			}

			return 0f;
		}
	}
