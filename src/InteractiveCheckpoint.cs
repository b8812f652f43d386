/*
 * Runs a scripted sequence when an object whose name equals characterName enters the trigger. Each
 * entry of nextTargetObject is paired by index with a comma-separated command in
 * nextTargetFuntcionName. A "Sleep,seconds" entry pauses the run: it stores the resume index in
 * lastId, sets sleeping so triggers are ignored, and the Sleep coroutine calls SendMessages again
 * after the delay. With isDebug set, the sequence starts in Start without any trigger.
 */
using System.Collections;
using System.Globalization;
using UnityEngine;

public class InteractiveCheckpoint : MonoBehaviour
	{
		public string characterName;

		public GameObject[] nextTargetObject;

		public string[] nextTargetFuntcionName;

		private int lastId;

		private float sleepTime;

		private bool sleeping;

		public bool isDebug;

		private void Start()
		{
			if (this.isDebug)
			{
				this.SendMessages();
			}
		}

		private void Update()
		{
		}

		private void OnTriggerEnter(Collider other)
		{
			Debug.Log("OnTriggerEnter: " + other.gameObject.name);
			if (other.gameObject.name == this.characterName && !this.sleeping)
			{
				this.SendMessages();
			}
		}

		private void SendMessages()
		{
			int length = this.nextTargetObject.Length;
			// Starts at lastId, so after a Sleep the run continues with the following entry.
			// lastId is never reset, so a later trigger also resumes from that point rather than
			// from index 0.
			for (int i = this.lastId; i < length; i++)
			{
				// Null entries are skipped, and this includes any Sleep command they hold.
				if (this.nextTargetObject[i])
				{
					// A command is "Name" or "Name,argument". For example, "Sleep,2.5" gives
					// functionName "Sleep" and the argument "2.5".
					string[] parts = this.nextTargetFuntcionName[i].Split(',');
					string functionName = parts[0];
					Debug.Log("functionName :" + functionName + " object: " + this.nextTargetObject[i]);
					if (functionName == "Active")
					{
						this.nextTargetObject[i].SetActive(true);
					}
					else if (functionName == "Deactive")
					{
						this.nextTargetObject[i].SetActive(false);
					}
					else if (functionName == "PlayAnimation")
					{
						string animationName = parts[1];
						this.nextTargetObject[i].SendMessage("PlayAnimation", animationName);
					}
					else if (functionName == "CrossFadeAnimation")
					{
						string crossFadeName = parts[1];
						this.nextTargetObject[i].SendMessage("CrossFadeAnimation", crossFadeName);
					}
					else if (functionName == "Sleep")
					{
						this.lastId = i + 1;
						this.sleeping = true;
						// Invariant culture makes "2.5" read as 2.5 seconds whatever the device
						// locale.
						this.sleepTime = float.Parse(this.nextTargetFuntcionName[i].Split(',')[1], CultureInfo.InvariantCulture);
						Debug.Log("sleepTime " + this.sleepTime);
						this.StartCoroutine(this.Sleep());
						// Ends this pass; the Sleep coroutine picks up again from lastId.
						break;
					}
					else if (functionName == "SetInventoryPosition")
					{
						// Sends the previous entry's object, so this command cannot be the entry
						// at index 0.
						this.nextTargetObject[i].SendMessage("SetInventoryPosition", this.nextTargetObject[i - 1]);
					}
					else if (functionName != string.Empty)
					{
						// Sends the whole entry text, commas included, not just functionName.
						this.nextTargetObject[i].SendMessage(this.nextTargetFuntcionName[i]);
					}
				}
			}
		}

		private IEnumerator Sleep()
		{
			yield return new WaitForSeconds(this.sleepTime);
			this.sleeping = false;
			this.SendMessages();
		}

		public void ShowEndLevel()
		{
			LevelCore.ShowEndLevel();
		}
	}
