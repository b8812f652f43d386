/*
 * Each new touch on gearRect flips the gear between 1 and −1 and passes it to LevelCore.SetGear;
 * holding the touch does not flip it again.
 */
using UnityEngine;

public class HUD_Gearbox : HUD_Label
	{
		public bool visible = true;

		public Rect gearRect;

		private int gear = 1;

		private bool touched;

		public int getGear()
		{
			return this.gear;
		}

		private void Update()
		{
			bool touchedNow = HUD_Label.IsTouched(this.gearRect);
			if (touchedNow && !this.touched)
			{
				this.gear = -this.gear;
				LevelCore.SetGear(this.gear);
			}

			this.touched = touchedNow;
		}
	}
