/*
 * Static helpers that pass alerts, sharing and toasts to a native Android activity class through
 * AndroidJavaClass, and move a saved screenshot into a fixed gallery folder. screenToGallery
 * records the new path, file name and folder in static fields for later use.
 */
using UnityEngine;
using System.IO;
using System;

public class AndroidPlugin : MonoBehaviour {

	public static string LAST_SCREEN_NAME;
	public static string LAST_SCREEN_FILE_NAME;
	public static string LAST_SCREEN_DIR_NAME;
	
	void Start () {
	}
	
	void Update () {
		
	}

	public static void showAlert(string ObjectName, string FunctionName ,string AlertTitle, string AlertMessage, string PositiveButton, string NegativeButton){
		// Only showAlert checks for the editor, where it logs the message instead of calling
		// native code.
		if (Application.isEditor) {
			Debug.Log("AlertMessage " + AlertMessage);
			return;
		}
		AndroidJavaClass plugin = new AndroidJavaClass("my.android.game.AdMobUnityActivity");
		plugin.CallStatic("showAlert", ObjectName, FunctionName ,AlertTitle, AlertMessage, PositiveButton, NegativeButton );
	}
	
	public static void showShare(string title, string body, string dir, string imageName){
		AndroidJavaClass plugin = new AndroidJavaClass("my.android.game.AdMobUnityActivity");
		plugin.CallStatic("share",title, body, dir, imageName);
	}
	
	public static void screenToGallery(string dir, string imageName){
		string fil = Path.Combine (dir, imageName);
		// The file name is built from the current local time, so each call produces a new
		// screenshot name.
		string newFileName = "Egg_Screenshot_" + DateTime.Now.ToString ("MMddyyyyhhmmss") + ".png";
		string newfile = "/sdcard/EasterEgg3DMaker/"+ newFileName;
		// These fields are updated even when the source file does not exist and nothing is moved.
		LAST_SCREEN_NAME = newfile;
		LAST_SCREEN_FILE_NAME = newFileName;
		LAST_SCREEN_DIR_NAME = "/sdcard/EasterEgg3DMaker/";

		if (File.Exists (fil)) {
			Directory.CreateDirectory (LAST_SCREEN_DIR_NAME);
			// File.Move throws if a file with the new name already exists.
			File.Move (fil, newfile);
		}else{
		}
		
	}
	
	public static void showToast(string toast){
		AndroidJavaClass plugin = new AndroidJavaClass("my.android.game.AdMobUnityActivity");
		plugin.CallStatic("showToast",toast);
	}
}
