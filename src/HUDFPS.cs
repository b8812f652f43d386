/*
 * An empty component type with nothing of its own to run.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
	{
	}
