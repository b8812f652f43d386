/*
 * Stops a hydrant's particle effects and then triggers follow-up objects. TurnOff only stops
 * emission. The Example coroutine stops emission after one second, then waits another 1.1 seconds
 * and walks nextTargetObject, paired by index with nextTargetFuntcionName.
 */
using System.Collections;
using UnityEngine;

public class Hydrant : MonoBehaviour
	{
		public ParticleEmitter emiter;

		public ParticleSystem emiter2;

		public GameObject[] nextTargetObject;

		public string[] nextTargetFuntcionName;

		private void Start()
		{
		}

		private void Update()
		{
		}

		private void TurnOff()
		{
			// Either emitter field may be left empty, and each one is stopped only if it is
			// assigned.
			if (this.emiter)
			{
				this.emiter.emit = false;
			}

			if (this.emiter2)
			{
				this.emiter2.enableEmission = false;
			}
		}

		private IEnumerator Example()
		{
			yield return new WaitForSeconds(1f);
			if (this.emiter)
			{
				this.emiter.emit = false;
			}

			if (this.emiter2)
			{
				this.emiter2.enableEmission = false;
			}

			yield return new WaitForSeconds(1.10f);
			this.SendMessages();
		}

		private void SendMessages()
		{
			// The loop length comes from nextTargetObject, so nextTargetFuntcionName needs at
			// least as many entries. The name "Active" or "Deactive" toggles the object, and any
			// other name is sent to it as a message.
			int length = this.nextTargetObject.Length;
			for (int i = 0; i < length; i++)
			{
				if (this.nextTargetFuntcionName[i] == "Active")
				{
					this.nextTargetObject[i].SetActive(true);
				}
				else if (this.nextTargetFuntcionName[i] == "Deactive")
				{
					this.nextTargetObject[i].SetActive(false);
				}
				else
				{
					this.nextTargetObject[i].SendMessage(this.nextTargetFuntcionName[i]);
				}
			}
		}
	}
