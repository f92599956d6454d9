/*
 * Button shown at 0.3 scale only while a video ad is held, zero scale otherwise; pressing plays it
 * and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class BottomLeftFreeHeartButton : MonoBehaviour {
	void Start () {
		transform.localScale = Vector3.zero;
		AllAdsManager.LoadVideo();
	}

	void Update () {
		if(AllAdsManager.videoAd != null){
			transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
		else{
			transform.localScale = Vector3.zero;
		}
	}

	public void ShowBottomLeftVideo(){

		AllAdsManager.ShowVideo();

		string platform = "Android";

		Analytics.CustomEvent("bottomLeftClicked" + platform);
	}
}
