/*
 * Drives the start menu. On Start it shows the saved heart and star counts from PlayerPrefs, sets
 * the sound icon and music volume from the "IsSound" pref, keeps the tagged start music alive
 * across scene loads and asks the ads manager to load a video. Update then offers a rewarded video
 * once per load when a video ad exists and ads have not been removed. Each button has a Clicked
 * handler that shrinks it and plays a click sound, and a Released handler that restores its scale
 * and performs the action, so the pair is expected to run in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCamStartScene : MonoBehaviour
{
	
	public GameObject playBtn;
	public GameObject soundBtn;
	public GameObject leaderboardBtn;
	public GameObject moreGamesBtn;
	public GameObject freeHeartBtn;

	public Sprite soundOnImage;
	public Sprite soundOffImage;

	public GameObject heartPanel;
	public GameObject starPanel;

	/// <summary>
	/// Keeps the reward dialog from being created on every frame. It is reset only in Start, so the
	/// dialog is offered at most once per load of this component.
	/// </summary>
	private bool isVideoShownInThisLevel;
	private string IOS_LINK = "http://itunes.apple.com/app/idYOUR_APP_ID";
	private string ANDROID_LINK = "https://play.google.com/store/apps/details?id=com.example.skaterboy";

	void Start ()
	{
		isVideoShownInThisLevel = false;

		ChangeSoundImage ();
		GetHeartAndStars ();

		DontDestroyOnLoad (GameObject.FindGameObjectWithTag("StartMusic"));

		CheckForSound ();

		// The music object survives scene loads, so coming back to this scene adds a second object
		// with the same tag; destroying the second one found keeps a single copy.
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("StartMusic");
		if (objs.Length > 1){
			Destroy (objs[1]);
		}

		DeleteDoubleThings.DeleteNow ();
		AllAdsManager.LoadVideo ();
	}

	void Update ()
	{
		if (AllAdsManager.videoAd != null) {

			// The OK handler is subscribed in the same step that sets the flag, so it is added
			// once per load rather than once per frame.
			if (!isVideoShownInThisLevel && PlayerPrefs.GetInt ("AdsRemoved", 0) == 0) {
				DialogManager.CreateDialogBox ("Free Gift", "Would you like to watch a video & receive '2 FREE HEARTS' ?");
				DialogManager.OnDialogButtonPressed += VideoAdDialogOKButton;
				isVideoShownInThisLevel = true;
			}

		}
	}

	void VideoAdDialogOKButton(){
		AllAdsManager.ShowVideo ();
	}

	void CheckForSound ()
	{
		AudioSource aSource = GameObject.FindGameObjectWithTag ("StartMusic").GetComponent<AudioSource> ();
		// "IsSound" defaults to 1, so a fresh install plays at 0.8 volume; only a stored 0 mutes.
		aSource.volume = PlayerPrefs.GetInt ("IsSound", 1) == 0 ? 0 : 0.8f;
	}

	public void GetHeartAndStars ()
	{

		// Child 1 of each panel is expected to hold the Text. Lives default to 10 and stars to 0
		// when nothing is saved.
		Text heartText = heartPanel.transform.GetChild(1).gameObject.GetComponent<Text> ();
		heartText.text = string.Empty + PlayerPrefs.GetInt ("TotalLives", 10);

		Text starText = starPanel.transform.GetChild (1).gameObject.GetComponent<Text> ();
		starText.text = string.Empty + PlayerPrefs.GetInt ("TotalStars", 0);
	}

	public void FreeHeartButtonClicked ()
	{
		Vector3 temp = freeHeartBtn.transform.localScale;
		// Halving here and doubling on release returns the button to its earlier scale, for
		// example 1 → 0.5 → 1, as long as each press gets a release.
		freeHeartBtn.transform.localScale = temp / 2.0f;
		SoundManager.PlayButtonClickSound ();
	}

	public void FreeHeartButtonReleased ()
	{
		Vector3 temp = freeHeartBtn.transform.localScale;
		freeHeartBtn.transform.localScale = temp * 2.0f;

		freeHeartBtn.GetComponent<BottomLeftFreeHeartButton> ().ShowBottomLeftVideo ();
	}

	public void PlayButtonClicked ()
	{
		playBtn.transform.localScale = new Vector3 (0.25f,0.25f,0.25f);
		SoundManager.PlayButtonClickSound ();
	}

	public void PlayButtonReleased ()
	{
		playBtn.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);
		AllAdsManager.HideBanner ();
		SimpleSceneFader.ChangeSceneWithFade ("World_Select");
	}

	public void SoundButtonClicked ()
	{
		soundBtn.transform.localScale = new Vector3 (0.25f,0.25f,0.25f);
		SoundManager.PlayButtonClickSound ();
	}

	public void SoundButtonReleased ()
	{
		soundBtn.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);

		// Flips the stored flag. A missing key reads as 1 and becomes 0, and any stored value
		// other than 1 becomes 1. The icon and volume are then refreshed from the new value.
		PlayerPrefs.SetInt ("IsSound", PlayerPrefs.GetInt ("IsSound", 1) == 1 ? 0 : 1);

		ChangeSoundImage();
		CheckForSound ();
	}

	void ChangeSoundImage ()
	{
		soundBtn.GetComponent<Image> ().sprite = PlayerPrefs.GetInt ("IsSound", 1) == 1 ? soundOnImage : soundOffImage;
	}

	public void LeaderboardButtonClicked ()
	{
		leaderboardBtn.transform.localScale = new Vector3 (0.25f,0.25f,0.25f);
		SoundManager.PlayButtonClickSound ();
	}

	public void LeaderboardButtonReleased ()
	{
		leaderboardBtn.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);
		ShopManager.ShowSuperstarLeaderboard ();
	}

	public void ShareButtonClicked ()
	{
		moreGamesBtn.transform.localScale = new Vector3 (0.25f,0.25f,0.25f);
		SoundManager.PlayButtonClickSound ();
	}

	public void ShareButtonReleased ()
	{
		moreGamesBtn.transform.localScale = new Vector3 (0.5f,0.5f,0.5f);
		// The share text is built from the saved star total and "CityCurrentLevel", which defaults
		// to 1.
		NativeShare.Instance.ShareNow ("I am enjoying this skating game. I have collected " + PlayerPrefs.GetInt ("TotalStars", 0) + " stars & completed " + PlayerPrefs.GetInt ("CityCurrentLevel", 1) + " levels. Can you beat me ?\n#TheSkaterBoy\niOS = " + IOS_LINK + "\nAndroid = " + ANDROID_LINK, "Share via..!");
	}

	public void ShowHeartShop ()
	{
		ShopManager.ShowHeartShop ();
		SoundManager.PlayButtonClickSound ();
	}

}
