/*
 * Picks a random prefab from the last awakened instance's list, or null when there is no instance
 * or the list is empty.
 */
using UnityEngine;

public class PeoplesResource : MonoBehaviour {

	public GameObject[] peoples;

	private static PeoplesResource INSTANCE;

	void Awake () {
		INSTANCE = this;
	}

	public static GameObject getRandomPrefab(){
		if (!INSTANCE || INSTANCE.peoples.Length == 0) {
			return null;
		}
		return INSTANCE.peoples[Random.Range(0, INSTANCE.peoples.Length)];
	}
}
