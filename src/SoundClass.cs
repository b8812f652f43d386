/*
 * Plays the car's sounds through one shared instance. Each static Start, Stop or Play call acts on
 * the matching AudioSource of the last awakened SoundClass, and does nothing until one has woken.
 * LateUpdate moves the sound object onto the object given to SetActiveObject each frame, so the
 * sounds follow it.
 */
using UnityEngine;

public class SoundClass : MonoBehaviour
	{
		public static SoundClass INSTANCE;

		public AudioSource engine;

		public AudioSource carSiren;

		public AudioSource crash;

		public AudioSource connect;

		public AudioSource carDoorClose;

		/// <summary>
		/// The object the sounds follow; while it is null, the position is left unchanged.
		/// </summary>
		private GameObject activeObject;

		private void Awake()
		{
			SoundClass.INSTANCE = this;
		}

		private void LateUpdate()
		{
			if (this.activeObject)
			{
				this.transform.position = this.activeObject.transform.position;
			}
		}

		public void SetActiveObject(GameObject activeObject)
		{
			this.activeObject = activeObject;
		}

		public static void StartEngine()
		{
			if (SoundClass.INSTANCE) SoundClass.INSTANCE.engine.Play();
		}

		public static void StopEngine()
		{
			if (SoundClass.INSTANCE) SoundClass.INSTANCE.engine.Stop();
		}

		public static void StartCarSiren()
		{
			if (SoundClass.INSTANCE) SoundClass.INSTANCE.carSiren.Play();
		}

		public static void StopCarSiren()
		{
			if (SoundClass.INSTANCE) SoundClass.INSTANCE.carSiren.Stop();
		}

		public static void PlayCrash()
		{
			if (SoundClass.INSTANCE) SoundClass.INSTANCE.crash.Play();
		}

		public static void PlayConnect()
		{
			if (SoundClass.INSTANCE) SoundClass.INSTANCE.connect.Play();
		}

		public static void PlayCarDoorClose()
		{
			if (SoundClass.INSTANCE) SoundClass.INSTANCE.carDoorClose.Play();
		}
	}
