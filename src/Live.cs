using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class Live : MonoBehaviour
	{
		public Live()
		{
		}

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
