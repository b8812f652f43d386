using UnityEngine;
using System.Collections;

public class BusCore : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (Init ());
	}

	IEnumerator Init(){
		// All Start methods have run by the time this wait ends, so these settings come after the
		// level's own setup.
		yield return new WaitForSeconds (0.3f);
		LevelCore.HEALTH_AUTO_DESTROY = false;
		HUD_HealthBar.Active ();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
