/*
 * Downloads a promotion from a server and draws it full screen through OnGUI until the player
 * closes it or taps it. Start requests a settings reply of the form game id, '*', image name, then
 * the matching image. The image is kept in a static texture, so later instances skip the download.
 * ShowBanner sizes the banner and close button from that texture and stores the game id in
 * PlayerPrefs. Tapping the banner opens the store page for that id.
 */
using UnityEngine;
using System.Collections;
using GameAnalyticsSDK;

public class SelfBanner : MonoBehaviour {
	
	public bool debug = false;
	
	/// <summary>
	/// Shared by every instance together with bannerTexture, so a reused texture keeps its matching
	/// game id.
	/// </summary>
	private static string gameURL = string.Empty;
	
	private string settingsUrl = "http://promo.example/_selfb/banner_";
	private string imageUrl = "http://promo.example/_selfb/images/";
	private string imageUrlTemp = "http://promo.example/_selfb/images/";
	
	protected Rect backRect = new Rect (0, 0, 0, 0);
	
	public Texture2D overlayTexture;
	private Rect bannerRect = new Rect (0, 0, 0, 0);
	private Rect closeRect = new Rect (0, 0, 0, 0);
	
	public static Texture bannerTexture;
	
	private bool visible = true;
	
	public int depth;
	
	public int bannerId;
	
	public static bool firstDisplay = true;
	
	public bool displayTest;
	
	// Use this for initialization
	void Start () {
		if (!bannerTexture) {
			// The request carries the banner id and the app's bundle identifier as query
			// parameters.
			settingsUrl = settingsUrl + ".php?idp="+ bannerId + "&app=" + Application.bundleIdentifier;
			StartCoroutine ("DownloadSettings");
		} else {
			ShowBanner();
		}
	}

	private void ShowBanner(){
		PlayerPrefs.SetString ("Promo url", gameURL);
		GameAnalytics.NewDesignEvent ("Promo ShowBanner: "+ gameURL);

		backRect = new Rect (0, 0, Screen.width, Screen.height);
		
		// The height is capped at half the screen and at the texture height, and the width follows
		// the aspect ratio. For a 1280x720 screen and a 1000x500 texture the height is 360, the
		// width is 720 and the position is (280, 180). On a 720x1280 screen the width is clamped
		// to 720 and the height becomes 360.
		bannerRect.height = Mathf.Floor(Screen.height * 0.5f);
		if (bannerRect.height > bannerTexture.height) {
			bannerRect.height = bannerTexture.height;
		}
		
		bannerRect.width = bannerTexture.width * (bannerRect.height / (float)bannerTexture.height);
		if (bannerRect.width > Screen.width) {
			bannerRect.width = Screen.width;
			bannerRect.height = bannerTexture.height * ( bannerRect.width / (float)bannerTexture.width);
		}
		
		bannerRect.x = Mathf.Floor(Screen.width / 2 - bannerRect.width / 2);
		bannerRect.y = Mathf.Floor(Screen.height / 2 - bannerRect.height / 2);
		
		// The close button is a square a tenth of the banner width in its top-right corner, 72 px
		// in the first example.
		float btnSize = Mathf.Floor ((float)bannerRect.width * 0.1f);
		closeRect.height = btnSize;
		closeRect.width = btnSize;
		closeRect.x = bannerRect.x + bannerRect.width - closeRect.width;
		closeRect.y = bannerRect.y;
	}
	
	private IEnumerator DownloadSettings(){
		Debug.Log ("DownloadTexture " + settingsUrl);
		WWW www = new WWW(settingsUrl);
		
		yield return www;
		
		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log (www.error);
		}else if(www.text.IndexOf('*') < 0){
			Debug.Log (www.text);
		}else{
			string[] param = www.text.Split('*');
			gameURL = param[0];
			imageUrl = imageUrl + param[1] + ".jpg";
			StartCoroutine ("DownloadTexture");
		}
	}
	
	private IEnumerator DownloadTexture(){
		Debug.Log ("DownloadTexture " + imageUrl);
		WWW www = new WWW(imageUrl);
		
		yield return www;
		
		if(!string.IsNullOrEmpty(www.error)){
			Debug.Log (www.error);
		}else{
			// In test mode the image URL is reset and the settings are fetched again after each
			// image, so the banner keeps refreshing with new downloads.
			if(displayTest){
				Debug.Log (www.texture.width);
				imageUrl = imageUrlTemp;
				bannerTexture = www.texture;
				ShowBanner();
				StartCoroutine ("DownloadSettings");
			}else{
				bannerTexture = www.texture;
				ShowBanner();
			}
		}
	}
	
	private void OnGUI(){
		if (!visible) {
			return;
		}

		GUI.depth = depth;
		GUI.DrawTexture(backRect, overlayTexture, ScaleMode.StretchToFill);

		if (bannerTexture) {
			GUI.DrawTexture(bannerRect, bannerTexture);
		}
		
		// The close button is checked before the banner button, so a tap in the shared corner
		// closes the banner without opening the store.
		if (GUI.Button (closeRect, string.Empty)) {
			Close();
		}

		if (GUI.Button (bannerRect, string.Empty)) {
			GoToMarket ();
		}
		
		// This full-screen button does nothing but take clicks that would otherwise reach GUI
		// drawn beneath the overlay.
		GUI.Button (backRect, string.Empty);
	}
	
	private void GoToMarket(){
		Close ();
		PlayerPrefsX.SetBool ("Promo Click", true);
		GameAnalytics.NewDesignEvent ("Promo banner go to shop: "+ gameURL);
		Application.OpenURL("market://details?id=" + gameURL);
	}
	
	private void Close(){
		visible = false;
		GameAnalytics.NewDesignEvent ("Promo banner Close: "+ gameURL);
	}
}
