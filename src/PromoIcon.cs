/*
 * Adds an AdvancedSelfBottomBanner component to this object when it starts, passes it the dep
 * value as its GUI depth, and asks it to show right away.
 */
using UnityEngine;

public class PromoIcon : MonoBehaviour {
	
	public static bool VISIBLE = true;
	
	public int dep;
	private AdvancedSelfBottomBanner bottomBanner;
	
	private static PromoIcon INSTANCE;
	
	// Use this for initialization
	void Start () {
		INSTANCE = this;
		
		// bottomBanner is private and set only here, so Start always adds a new component.
		if (!bottomBanner) {
			bottomBanner = gameObject.AddComponent<AdvancedSelfBottomBanner>();
			bottomBanner.depth = dep;
		}
		
		ShowDelay ();
	}
	
	private void OnGUI(){
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	private void ShowNextImage(){
	}
	
	private void ShowDelay(){
		if(bottomBanner){
			bottomBanner.Show(false, "Start" );
		}
	}
	
}
