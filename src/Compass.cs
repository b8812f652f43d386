/*
 * Each SetNextWeyPoint call activates the next waypoint in the array, starting from the second.
 */
using UnityEngine;

public class Compass : MonoBehaviour {

	public GameObject[] wayPoints;

	private int activeId = 0;

	public void SetNextWeyPoint(){
		activeId++;
		if (activeId < wayPoints.Length) {
			wayPoints[activeId].SetActive(true);
		}
	}
}
