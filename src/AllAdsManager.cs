/*
 * Keeps one persistent ads object across scenes that handles data-sharing consent, an AdMob banner
 * and interstitial, and an AdColony rewarded video that grants hearts. Nothing is loaded until
 * consent is stored: Start either applies the saved choice or shows the gdpr panel, and the agree
 * or do-not-agree handler then saves it and builds the ad request. Static entry points find the
 * object tagged AdsManager and forward to its instance methods, while ad state lives in static
 * fields so every caller sees the same banner, interstitial and video. The banner, interstitial
 * and video loads are skipped once the AdsRemoved preference is nonzero.
 */
using UnityEngine;
using System;
using UnityEngine.Analytics;
using GoogleMobileAds.Api;
using AdColony;

public class AllAdsManager : MonoBehaviour {

	/// <summary>
	/// Blocks a second reward for five seconds after one is granted; being static, the block is
	/// shared by every instance.
	/// </summary>
	static bool canAddRewards = true;

	/// <summary>
	/// True only between an interstitial's load and its opening, closing or failure; it gates both
	/// loading and showing.
	/// </summary>
	public static bool isInterstitialAvailable;
	string platform = "Android";

	public static string PUBLISHER_LINK = "http://play.google.com/store/search?q=pub:Example Publisher";

	public static string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_ID";
	public static string ADMOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
	public static string ADCOLONY_APP_ID = "YOUR_ADCOLONY_APP_ID";
	public static string ADCOLONY_ZONE_ID = "YOUR_ADCOLONY_ZONE_ID";

	/// <summary>
	/// Counts frames this manager has lived; Awake compares counts to tell the older manager from a
	/// newer one.
	/// </summary>
	[HideInInspector]
	public int framesPassed;

	public static BannerView banner;
	public static GoogleMobileAds.Api.InterstitialAd interstitial;
	public static RewardBasedVideoAd rewardBasedVideo;
	public GameObject gdpr;

	public static AdColony.InterstitialAd videoAd;
	AdOptions adOptions = new AdOptions();
	static Action<AdColony.InterstitialAd> rh;

	AdRequest adRequest = new AdRequest.Builder().Build();

	int interval = 50;

	void Awake(){
		Application.targetFrameRate = 60;

		GameObject[] adsManagers = GameObject.FindGameObjectsWithTag("AdsManager");
		if(adsManagers.Length > 1){
			for(int i=0; i< adsManagers.Length; i++){
				// Only the first two found are compared, on every pass: the one with the higher
				// count is kept and the other destroyed, so a manager whose Update has not yet run
				// (count 0) loses to one that has; on a tie the first is destroyed.
				if(adsManagers[0].GetComponent<AllAdsManager>().framesPassed > adsManagers[1].GetComponent<AllAdsManager>().framesPassed){

					if(adsManagers[1] != null){
						Destroy(adsManagers[1]);
					}
				}
				else{

					if(adsManagers[0] != null){
						Destroy(adsManagers[0]);
					}
				}
			}
		}
		DontDestroyOnLoad(this.gameObject);

		// Only the first manager starts the shared state afresh; a duplicate's Awake leaves the
		// kept manager's loaded interstitial and reward block as they are.
		if(adsManagers.Length == 1){
			isInterstitialAvailable = false;
			canAddRewards = true;
		}
	}

	void Start(){

		adOptions.ShowPrePopup = false;
		adOptions.ShowPostPopup = false;

		if(PlayerPrefs.GetInt("IsGDPRSet", 0) == 1){
			SetAdRequestAccordingToGDPR();
		}
		else{
			Debug.Log("GDPR is yet not set.");
			// Nothing is loaded until the player answers; the consent handlers then call
			// SetAdRequestAccordingToGDPR.
			gdpr.SetActive(true);
		}
	}

	public void OpenPrivacyPolicyLink(){
		Application.OpenURL("https://www.google.com/about/company/user-consent-policy.html");
	}

	public void AgreeToShareData(){
		PlayerPrefs.SetInt("IsAgreedForDataSharing", 1);
		PlayerPrefs.SetInt("IsGDPRSet", 1);
		Debug.Log("IsAgreedForDataSharing = " + PlayerPrefs.GetInt("IsAgreedForDataSharing"));
		Debug.Log("IsGDPRSet = " + PlayerPrefs.GetInt("IsGDPRSet"));

		SetAdRequestAccordingToGDPR();
	}

	public void DoNotAgreeToShareData(){
		PlayerPrefs.SetInt("IsAgreedForDataSharing", 0);
		PlayerPrefs.SetInt("IsGDPRSet", 1);
		Debug.Log("IsAgreedForDataSharing = " + PlayerPrefs.GetInt("IsAgreedForDataSharing"));
		Debug.Log("IsGDPRSet = " + PlayerPrefs.GetInt("IsGDPRSet"));

		SetAdRequestAccordingToGDPR();
	}

	void SetAdRequestAccordingToGDPR(){
		gdpr.SetActive(false);
		
		// Without agreement the request carries the npa extra set to "1"; the new request is used
		// by every later banner and interstitial load from this instance.
		if(PlayerPrefs.GetInt("IsAgreedForDataSharing", 0) == 0){
			adRequest = new AdRequest.Builder().AddExtra("npa", "1").Build();
		}
		else{
			adRequest = new AdRequest.Builder().Build();
		}

		LoadBanner();
		InitializeAdColonyAds();
	}

	void Update () {
		framesPassed = framesPassed + 1;
	}
	
	public static void LoadBanner(){
		// Forwards to whichever AdsManager-tagged object the search returns, so one must exist in
		// the scene.
		GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AllAdsManager>().LoadBannerNow();
	}

	public void LoadBannerNow(){

		if(PlayerPrefs.GetInt("AdsRemoved", 0) == 0){
			// The banner is created and requested once; later calls only show the existing one.
			if(banner == null){
				banner = new BannerView(ADMOB_BANNER_ID, AdSize.SmartBanner, AdPosition.Top);
				banner.OnAdLoaded += OnLoadedAction;
				banner.LoadAd(adRequest);
			}
			else{
				ShowBanner();
			}
		}
	}

	public void OnLoadedAction(object sender, EventArgs args){

		print("banner loaded");

		// The banner is shown only when the main camera has a play-screen component, after that
		// screen repositions its panels; on other screens the loaded banner is hidden.
		if(Camera.main.GetComponent<MainCamPlayScreen>() != null){
			Camera.main.GetComponent<MainCamPlayScreen>().CheckForBannerAndRepositionPanels();
			ShowBanner();
		}
		else{
			HideBanner();
		}
	}

	public static void ShowBanner(){

		if(PlayerPrefs.GetInt("AdsRemoved", 0) == 0 && banner != null){
			banner.Show();
			print("banner shown");
		}
	}

	public static void HideBanner(){
		if(banner != null){
			banner.Hide();
			print("banner hidden");
		}
	}

	public static void LoadInterstitial(){
		GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AllAdsManager>().LoadInterstitialNow();
	}

	public void LoadInterstitialNow(){
		// A new interstitial with fresh handlers is built only while none is marked available.
		if(PlayerPrefs.GetInt("AdsRemoved", 0) == 0 && isInterstitialAvailable == false){
			interstitial = new GoogleMobileAds.Api.InterstitialAd(ADMOB_INTERSTITIAL_ID);
			interstitial.OnAdLoaded += OnInterstisialsLoaded;
			interstitial.OnAdFailedToLoad += OnInterstitialFailedLoading;
			interstitial.OnAdOpening += OnInterstisialsOpen;
			interstitial.OnAdClosed += OnInterstisialsClosed;

			interstitial.LoadAd(adRequest);
		}
	}

	public static void ShowInterstitial(){
		if(PlayerPrefs.GetInt("AdsRemoved", 0) == 0 && isInterstitialAvailable == true){
			interstitial.Show();
		}
	}

	public void OnInterstisialsLoaded(object sender, EventArgs args){
		print("Interstitial loaded");
		isInterstitialAvailable = true;
	}

	public void OnInterstitialFailedLoading(object sender, EventArgs args){
		print("Interstitial failed");
		isInterstitialAvailable = false;
	}

	public void OnInterstisialsOpen(object sender, EventArgs args){
		print("Interstitial opened");
		// Opening also clears the flag, so a shown interstitial cannot be shown again and the next
		// LoadInterstitial builds a new one.
		isInterstitialAvailable = false;
	}

	public void OnInterstisialsClosed(object sender, EventArgs args){
		print("Interstitial closed");
		isInterstitialAvailable = false;
	}

	public void InitializeAdColonyAds(){
		AppOptions appOptions = new AppOptions();
		appOptions.UserId = "foo";
		appOptions.AdOrientation = AdOrientationType.AdColonyOrientationAll;

		string[] zoneIds = new string[]{ADCOLONY_ZONE_ID};
		
		// Consent is mirrored for AdColony: agreement sends GdprRequired false with consent string
		// "1", otherwise true with "0".
		if(PlayerPrefs.GetInt("IsAgreedForDataSharing", 0) == 1){
			appOptions.GdprRequired = false;
			appOptions.GdprConsentString = "1";
		}
		else{
			appOptions.GdprRequired = true;
			appOptions.GdprConsentString = "0";
		}

		AdColony.Ads.Configure(ADCOLONY_APP_ID, appOptions, zoneIds);

		LoadVideo();
	}

	public static void LoadVideo(){
		GameObject.FindGameObjectWithTag("AdsManager").GetComponent<AllAdsManager>().LoadVideoNow();
	}

	public void LoadVideoNow(){

		// Handlers are attached to the static AdColony events each time this passes, which happens
		// only while no video is held.
		if(PlayerPrefs.GetInt("AdsRemoved", 0) == 0 && videoAd == null){
			AdColony.Ads.OnRequestInterstitial += (AdColony.InterstitialAd ad) => {
				// Holding an ad here is what BottomLeftFreeHeartButton checks to show its button.
				videoAd = ad;
				Debug.Log("video ad loaded.");
			};

			// Every grant goes to OnRewardedVideoFinished, whose five-second block stops duplicate
			// grants from adding hearts twice.
			AdColony.Ads.OnRewardGranted += (string zoneId, bool success, string name, int amount) => {
				
				OnRewardedVideoFinished();
			};

			// A closed video, watched to its end or not, gives the game its sound back, and the used
			// ad is replaced unless the reward has already done so.
			AdColony.Ads.OnClosed += (AdColony.InterstitialAd ad) => {
				AudioListener.pause = false;
				if(videoAd == ad){
					ReloadVideo();
				}
			};

			AdColony.Ads.RequestInterstitialAd(ADCOLONY_ZONE_ID, adOptions);
		}
	}

	public static void ShowVideo(){
		print("show video.");
		// Without a loaded video the call only logs, and audio is not paused.
		if(videoAd != null){
			print("going to show video.");
			AdColony.Ads.ShowAd(videoAd);
			// Game audio is paused during the video and resumed when it closes.
			AudioListener.pause = true;
		}
	}
		
	void EnableAddingRewards(){
		canAddRewards = true;
	}

	void ReloadVideo(){
		print("reload video.");
		AdColony.Ads.RequestInterstitialAd(ADCOLONY_ZONE_ID, adOptions);
	}

	public void OnRewardedVideoLoaded(){
		print("Video loaded");
	}

	public void OnRewardedVideoFailedToLoad(){
		print("Video failed");
	}

	public void OnRewardedVideoShown(){
		print("Video shown");
	}

	public void OnRewardedVideoClosed(){
		print("Video closed");
	}

	public void OnRewardedVideoFinished(){
		AudioListener.pause = false;

		// Example: with no stored value the total starts at 10 and becomes 12; a grant within five
		// seconds of this one only logs.
		if(canAddRewards){
			int totalLives = PlayerPrefs.GetInt("TotalLives", 10);
			totalLives = totalLives + 2;
			PlayerPrefs.SetInt("TotalLives", totalLives);
			SetUI();

			DialogManager.CreateDialogBox("Success.!", "You have received 2 Hearts for watching a video.");

			ReloadVideo();
			canAddRewards = false;
			Invoke("EnableAddingRewards", 5f);

			// On the play screen's fail panel, the save-me and skip-level buttons are rechecked
			// because the heart count just changed.
			if(Camera.main.GetComponent<MainCamPlayScreen>() != null){
				if(Camera.main.GetComponent<MainCamPlayScreen>().failPanel.activeSelf){
					Camera.main.GetComponent<MainCamPlayScreen>().CheckAndEnableSaveMeButton();
					Camera.main.GetComponent<MainCamPlayScreen>().CheckAndEnableSkipLevelButton();
				}
			}

			Analytics.CustomEvent("videoCompleted" + platform);
		}
		else{
			Debug.Log("rewards already added");
		}
	}

	public static void ShowMoreGames(){
		Application.OpenURL(PUBLISHER_LINK);
	}

	/// <summary>
	/// Refreshes the shop's counts, then the first of four camera screen scripts found on the main
	/// camera, checked in the order written.
	/// </summary>
	void SetUI(){
		GameObject.FindGameObjectWithTag("Shop").GetComponent<ShopManager>().GetHeartAndStars();
		GameObject mainCam = Camera.main.gameObject;

		if(mainCam.GetComponent<MainCamStartScene>() != null){
			mainCam.GetComponent<MainCamStartScene>().GetHeartAndStars();
		}
		else if(mainCam.GetComponent<MainCamWorldSelect>() != null){
			mainCam.GetComponent<MainCamWorldSelect>().GetHeartAndStars();
		}
		else if(mainCam.GetComponent<LevelSelect>() != null){
			mainCam.GetComponent<LevelSelect>().GetHeartAndStars();
		}
		else if(mainCam.GetComponent<MainCamPlayScreen>() != null){
			mainCam.GetComponent<MainCamPlayScreen>().GetHeartAndStars();
		}
	}
}
