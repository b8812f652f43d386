/*
 * Four global feature switches, all off by default, read and set statically.
 */
using UnityEngine;

public class GameSettings
	{
		public static bool LANDMINE_EXPLODE = false;

		public static bool INJURED_GRUNTS = false;

		public static bool MEDICAL_CAR = false;

		public static bool TIME_TRIAL = false;
	}
