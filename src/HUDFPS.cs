using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class HUDFPS : MonoBehaviour
	{
	}
