/*
 * Ends the level when the car stays within 3 units of this object for delayTarget physics steps in
 * a row. LevelCore assigns car, and the counter resets whenever the car moves out of range.
 */
using UnityEngine;

public class MetaPoint : MonoBehaviour
	{
		public GameObject car;

		public float distance;

		private int delay = 0;

		public int delayTarget = 20;

		private void Start()
		{
		}

		private void FixedUpdate()
		{
			if (!this.car)
			{
				return;
			}

			this.distance = Vector3.Distance(this.transform.position, this.car.transform.position);
			// With delayTarget 20, the 20th step in a row within range calls ShowEndLevel, and so
			// does every later step in range. LevelCore ignores the repeats once the level has
			// ended.
			if (this.distance < 3f)
			{
				this.delay++;
				if (this.delay < this.delayTarget)
				{
					return;
				}

				LevelCore.ShowEndLevel();
			}
			else
			{
				this.delay = 0;
			}
		}

		private void OnCollisionEnter(Collision collision)
		{
			Debug.Log("collision " + collision.collider.name + "  " + this.name);
		}

		private void OnTriggerEnter(Collider other)
		{
			Debug.Log("collision " + other.gameObject.name);
		}
	}
