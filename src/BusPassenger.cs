/*
 * Spawns one random passenger model as a child of this object after a short delay, plays its wave
 * animation, and later walks it along the local x axis. SetAnimationStartPosition starts an iTween
 * value tween whose updates go to updateNewValue by name, so the method name must stay as written.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BusPassenger : MonoBehaviour {
	
	public GameObject people;
	
	// Use this for initialization
	void Start () {
		Debug.Log ("BusPassenger " + gameObject);
		StartCoroutine(Init());
	}

	IEnumerator Init(){
		// Until the 0.2 s delay has passed, people is null. SetAnimationStartPosition and SetAnimation
		// need it set, and it stays null if no prefab is returned.
		yield return new WaitForSeconds (0.2f);
		CreatePassenger (1);
	}

	private void CreatePassenger(int id){
		GameObject prefab = PeoplesResource.getRandomPrefab ();
		if (prefab) {
			people = (GameObject)GameObject.Instantiate (prefab);
			people.transform.parent = transform;
			// The z offset depends on id: id 1 gives z 0 and id 2 gives z -2.
			people.transform.localPosition = new Vector3(4.5f, 0f, 2f - (2* id));
			people.transform.localEulerAngles = new Vector3 (0, 180, 0);
			people.transform.localScale = new Vector3(1.28f, 1.28f, 1.28f);
			people.SetActive(true);
			
			people.GetComponent<Animator>().Play("wave");
		}
	}

	public void SetAnimationStartPosition(){
		people.transform.localPosition = new Vector3 (6f, 0, 1);
		people.transform.localEulerAngles = new Vector3 (0, 270, 0);
		people.transform.localScale = new Vector3(1.28f, 1.28f, 1.28f);
		people.GetComponent<Animator>().Play("walk");
		
		
		// The tween runs from 0 to 1 over 1.5 s at linear speed and sends each value to
		// updateNewValue on this object.
		Hashtable tweenArguments = iTween.Hash("from", 0.0f, "to", 1.0f, "time", 1.5f,"delay", 0.0f, "easeType", iTween.EaseType.linear, "onupdate", "updateNewValue", "oncomplete", "TweenMoveFinished");
		iTween.ValueTo (gameObject, tweenArguments);
	}
	
	
	
	public void updateNewValue(float newValue) {
		if (people) {
			// The value maps x from 4.5 down to 2.5, for example 0.5 gives 3.5, with z fixed at 1.
			// The first update replaces the x of 6 set just before the tween starts.
			people.transform.localPosition = new Vector3 (4.5f - (2 * newValue), 0, 1);
		}
	}
	
	public void SetAnimation(string animation){
		people.GetComponent<Animator>().Play(animation);
	}
	
	void Update () {
	}
}
