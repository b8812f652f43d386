/*
 * Picks the notification title, message and icon name from the application's bundle identifier.
 * InitSettings compares it with five identifiers, each mapped to one preset method. An unmatched
 * identifier leaves all three fields as empty strings. LocalNotification reads the protected
 * fields after calling InitSettings.
 */
using UnityEngine;

public class LocalNotificationSettings : MonoBehaviour
	{
		protected string title = string.Empty;

		protected string message = string.Empty;

		protected string icon = string.Empty;

		protected void InitSettings()
		{
			string bundle = Application.bundleIdentifier;
			// Uses an exact, case-sensitive string comparison, with no prefix or partial matching.
			switch (bundle)
			{
				case "com.dordavik.ambulance.simulator":
				{
					this.AmbulanceSettings();
					break;
				}

				case "com.dordavik.bus.simulator":
				{
					this.BusSettings();
					break;
				}

				case "com.dordavik.schoolbus.simulator":
				{
					this.ShoolBusSettings();
					break;
				}

				case "com.dordavik.delivery.game":
				{
					this.DeliverySettings();
					break;
				}

				case "com.dordavik.taxi.simulator":
				{
					this.TaxiSettings();
					break;
				}

				default:
				{
					break;
				}
			}

			// The logged title is empty when no identifier matched.
			Debug.Log("InitSettings " + this.title);
		}

		private void TaxiSettings()
		{
			this.title = "Hey taxi driver!";
			this.message = "Client is waiting, hurry up!";
			this.icon = "taxi";
		}

		private void AmbulanceSettings()
		{
			this.title = "Hey ambulance driver!";
			this.message = "There's been an accident. Hurry!";
			this.icon = "ambulance";
		}

		private void BusSettings()
		{
			this.title = "Hey bus driver!";
			this.message = "People need to get to work. Hurry!";
			this.icon = "bus";
		}

		private void DeliverySettings()
		{
			this.title = "Hey courier!";
			this.message = "A package needs delivery. Hurry!";
			this.icon = "delivery";
		}

		private void FireTruckSettings()
		{
			this.title = "Hey firefighter!";
			this.message = "There's a fire. Go, go, go!";
			this.icon = "fire_truck";
		}

		private void ShoolBusSettings()
		{
			this.title = "Hey bus driver!";
			this.message = "Children need to get to school. Hurry!";
			this.icon = "shool_bus";
		}
	}
