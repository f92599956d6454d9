using UnityEngine;
using System.Collections;

/// <summary>
/// Opens the Android share sheet with plain text. One instance is kept; later copies destroy their
/// whole GameObject in Awake.
/// </summary>
public class NativeShare : MonoBehaviour {

	/// <summary>
	/// Use this script to make native share within your game!
	/// It's usefull if you want to let your player share there score, etc. with a single line!
	/// </summary>
	public static NativeShare Instance; //Singleton

	string shareText;
	string shareSubject;

	void Awake() {
		if (Instance == null) { 
			Instance = this; //Singleton
		} else { 
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Shares the string of content, usage :  NativeShare.Instance.ShareNow ("CONTENT","SHARE_DIALOG_TITLE");
	/// </summary>
	/// <param name="textToShare">Text to share.</param>
	/// <param name="shareDialogTitle">Share dialog title.</param>
	public void ShareNow (string textToShare, string shareDialogTitle) {
		// Text and subject are stored in fields for the coroutine, so a second call before it runs
		// overwrites the first call's values.
		shareText = textToShare;
		shareSubject = shareDialogTitle;
		StartCoroutine(Share());
	}

	IEnumerator Share () {
		// Waits to the end of the frame before building the intent, so the share sheet opens after
		// the current frame finishes.
		yield return new WaitForEndOfFrame();

		// Uses Android Java interop only; no iOS path exists here.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		// createChooser wraps the send intent so the system always shows the app picker with the
		// given title.
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, shareSubject);
		currentActivity.Call("startActivity", jChooser);

	}

}
