using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class Live : MonoBehaviour
	{
		private void Start()
		{
		}

		private void Update()
		{
		}
	}
