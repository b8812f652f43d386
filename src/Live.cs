/*
 * Start and Update are empty, so the component adds no behaviour.
 */
using UnityEngine;

public class Live : MonoBehaviour
	{
		private void Start()
		{
		}

		private void Update()
		{
		}
	}
