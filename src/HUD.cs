/*
 * Hides or shows every object in the controllers array at once; if the array is unset, either call
 * throws.
 */
using UnityEngine;

public class HUD : MonoBehaviour
	{
		public GameObject[] controllers;

		public void HideControllers()
		{
			foreach (GameObject controller in this.controllers)
			{
				controller.SetActive(false);
			}
		}

		public void ResumeControllers()
		{
			foreach (GameObject controller in this.controllers)
			{
				controller.SetActive(true);
			}
		}
	}
