/*
 * Runs the world-select carousel of four cards in allLevelDemos: index 0 opens the city, 1 the
 * forest, 2 the desert, and 3 calls the more-games action. curCentered records which card sits in
 * the middle. The Next and Previous handlers tween every card's scale and x position, slide the
 * black dot and switch the background, while Update swaps the previous button's sprite and hides
 * next on the last card. A tap on a card opens that world's level-select scene when the card is
 * centered and unlocked; otherwise it steps the carousel one card toward it. Clicks are locked for
 * the tween's length by DisableClicks and a delayed EnableClicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainCamWorldSelect : MonoBehaviour
{
	public GameObject nextBtn;
	public Image prevBtnObjImageComponent;
	public Sprite backImage;
	public Sprite previousImage;
	public GameObject blackDot;
	public GameObject[] allLevelDemos;

	public GameObject heartPanel;
	public GameObject starPanel;

	/// <summary>
	/// Always one of the four array entries. Every handler compares it by reference, and it starts
	/// at index 0 in Start.
	/// </summary>
	private GameObject curCentered;

	private WS_Background backgrounds; 

	/// <summary>
	/// Shared by every tween and by the Invoke that re-enables clicks, so the lock lasts exactly as
	/// long as the animation.
	/// </summary>
	private float timeToAnimate = 0.5f;
	private GUITween.EaseType easing = GUITween.EaseType.spring;
	/// <summary>
	/// Scale of the centered card. Start overwrites it from the screen aspect ratio, and every
	/// tween that centers a card reuses it.
	/// </summary>
	private float centerScale = 0.4f;

	void Start () 
	{
		curCentered = allLevelDemos [0];
		backgrounds = GameObject.Find ("Background").GetComponent <WS_Background> ();

		GetHeartAndStars ();

		float width = Screen.width;
		float height = Screen.height;

		// Wider screens get a slightly smaller centered card. 1920×1080 gives 1.78 > 1.65, so
		// 0.45; 1024×768 gives 1.33, so 0.5.
		if (width / height > 1.65f) {
			centerScale = 0.45f;
		} else {
			centerScale = 0.5f;
		}

		allLevelDemos [0].transform.localScale = new Vector3 (centerScale, centerScale, centerScale);

		// The city card is always filled with levels out of 30 and trophies out of 150, defaulting
		// to 1 and 0.
		string str = "LEVELS       : " + PlayerPrefs.GetInt ("CityCurrentLevel", 1) + " / 30\nTROPHIES     : " + PlayerPrefs.GetInt ("CityWonTrophies", 0) + " / 150";

		allLevelDemos [0].transform.GetChild (1).GetChild (0).gameObject.GetComponent<Text> ().text = str;
			
		if (PlayerPrefs.GetInt ("IsForestUnlocked", 0) == 1) {
			// Child 2 of a card is treated as its lock overlay and child 1's first child as its
			// text. An unlocked card hides the overlay and uses a smaller font to fit two lines,
			// while a locked forest card shows "LOCKED" at double size.
			allLevelDemos [1].transform.GetChild (2).gameObject.SetActive (false);
			str = "LEVELS       : " + PlayerPrefs.GetInt ("ForestCurrentLevel", 1) + " / 30\nTROPHIES     : " + PlayerPrefs.GetInt ("ForestWonTrophies", 0) + " / 150";

			Text curText = allLevelDemos [1].transform.GetChild (1).GetChild (0).gameObject.GetComponent<Text> ();
			curText.fontSize = 65;
			curText.text = str;
		} else {
			str = "LOCKED";
			Text curText = allLevelDemos [1].transform.GetChild (1).GetChild (0).gameObject.GetComponent<Text> ();
			curText.fontSize = 130;
			curText.text = str;
		}

		// The desert card's lock and stats follow its unlock the same way; it starts locked.
		if (PlayerPrefs.GetInt ("IsDesertUnlocked", 0) == 1) {
			allLevelDemos [2].transform.GetChild (2).gameObject.SetActive (false);
			Text desertText = allLevelDemos [2].transform.GetChild (1).GetChild (0).gameObject.GetComponent<Text> ();
			desertText.fontSize = 65;
			desertText.text = "LEVELS       : " + PlayerPrefs.GetInt ("DesertCurrentLevel", 1) + " / 30\nTROPHIES     : " + PlayerPrefs.GetInt ("DesertWonTrophies", 0) + " / 150";
		}

		DeleteDoubleThings.DeleteNow ();

	}

	public void GetHeartAndStars ()
	{
		Text heartText = heartPanel.transform.GetChild(1).gameObject.GetComponent<Text> ();
		heartText.text = string.Empty + PlayerPrefs.GetInt ("TotalLives", 10);

		Text starText = starPanel.transform.GetChild (1).gameObject.GetComponent<Text> ();
		starText.text = string.Empty + PlayerPrefs.GetInt ("TotalStars", 0);
	}

	void Update ()
	{

		// Runs every frame, so the buttons follow curCentered without each handler updating them.
		// On card 0 the previous button gets the back sprite, because pressing it there leaves the
		// scene.
		if (curCentered == allLevelDemos [0]) {
			prevBtnObjImageComponent.sprite = backImage;
		} else {
			prevBtnObjImageComponent.sprite = previousImage;

			if (curCentered == allLevelDemos [3]) {
				nextBtn.SetActive (false);
			} else {
				nextBtn.SetActive (true);
			}

		}

	}

	public void ShowHeartShop ()
	{
		ShopManager.ShowHeartShop ();
		SoundManager.PlayButtonClickSound ();
	}

	public void NextButtonClicked ()
	{
		nextBtn.transform.localScale = new Vector3 (0.2f,0.2f,0.2f);
		SoundManager.PlayButtonClickSound ();
	}

	public void NextButtonReleased ()
	{

		// The scale is restored before the lock check, so a press still ends with the button at
		// its normal size when the click is ignored.
		nextBtn.transform.localScale = new Vector3 (0.4f,0.4f,0.4f);

		// Clicks stay disabled until the tween finishes, so the scale and position targets below,
		// which read the current localPosition, are not computed mid-animation. Card taps come
		// here too, so the lock is checked here.
		if (!nextBtn.GetComponent<Button> ().interactable) {
			return;
		}
		DisableClicks ();
		Invoke ("EnableClicks", timeToAnimate);

		// Scale follows distance from the center. The centered card gets centerScale, and each
		// step away is three quarters of the last: 0.3, then 0.225, then 0.16875.
		if (curCentered == allLevelDemos [0]) {
			curCentered = allLevelDemos [1];
			backgrounds.ChangeToForest ();
			GUITween.ScaleTo (allLevelDemos [0], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [1], GUITween.Hash ("scale", new Vector3(centerScale, centerScale, centerScale), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [2], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [3], GUITween.Hash ("scale", new Vector3(0.225f, 0.225f, 0.225f), "time", timeToAnimate, "easetype", easing));
		} else if (curCentered == allLevelDemos [1]) {
			curCentered = allLevelDemos [2];
			backgrounds.ChangeToDesert ();
			GUITween.ScaleTo (allLevelDemos [0], GUITween.Hash ("scale", new Vector3(0.225f, 0.225f, 0.225f), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [1], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [2], GUITween.Hash ("scale", new Vector3(centerScale, centerScale, centerScale), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [3], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
		} else if (curCentered == allLevelDemos [2]) {
			curCentered = allLevelDemos [3];
			backgrounds.ChangeToCityOrMore ();
			GUITween.ScaleTo (allLevelDemos [0], GUITween.Hash ("scale", new Vector3(0.16875f, 0.16875f, 0.16875f), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [1], GUITween.Hash ("scale", new Vector3(0.225f, 0.225f, 0.225f), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [2], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
			GUITween.ScaleTo (allLevelDemos [3], GUITween.Hash ("scale", new Vector3(centerScale, centerScale, centerScale), "time", timeToAnimate, "easetype", easing));
		} else {
			print ("stop it");
		}

		// One step moves every card 400 units and the dot 40 units. PreviousButtonReleased applies
		// the exact negatives, so the dot and the cards stay in step.
		GUITween.MoveTo (blackDot, GUITween.Hash ("x", blackDot.transform.localPosition.x + 40, "time", timeToAnimate, "easetype", easing, "islocal", true));
		for (int i = 0; i < allLevelDemos.Length; i++) {
			GUITween.MoveTo (allLevelDemos [i], GUITween.Hash ("x", allLevelDemos [i].transform.localPosition.x - 400, "time", timeToAnimate, "easetype", easing, "islocal", true));
		}

	}

	public void PreviousButtonClicked ()
	{
		prevBtnObjImageComponent.gameObject.transform.localScale = new Vector3 (0.2f,0.2f,0.2f);
		SoundManager.PlayButtonClickSound ();
	}

	public void PreviousButtonReleased ()
	{
		prevBtnObjImageComponent.gameObject.transform.localScale = new Vector3 (0.4f,0.4f,0.4f);

		// Reads nextBtn's state rather than this button's own. DisableClicks and EnableClicks
		// always set both together, so either one reflects the lock.
		if (!nextBtn.GetComponent<Button> ().interactable) {
			return;
		}
		DisableClicks ();
		Invoke ("EnableClicks", timeToAnimate);

		// Only from card 0 does previous leave the scene, back to "Start". From cards 1–3 it steps
		// back one card with scale targets that mirror NextButtonReleased.
		if (curCentered != allLevelDemos [0]) {
			if (curCentered == allLevelDemos [3]) {
				curCentered = allLevelDemos [2];
				backgrounds.ChangeToDesert ();
				GUITween.ScaleTo (allLevelDemos [0], GUITween.Hash ("scale", new Vector3(0.225f, 0.225f, 0.225f), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [1], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [2], GUITween.Hash ("scale", new Vector3(centerScale, centerScale, centerScale), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [3], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
			} else if (curCentered == allLevelDemos [2]) {
				curCentered = allLevelDemos [1];
				backgrounds.ChangeToForest ();
				GUITween.ScaleTo (allLevelDemos [0], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [1], GUITween.Hash ("scale", new Vector3(centerScale, centerScale, centerScale), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [2], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [3], GUITween.Hash ("scale", new Vector3(0.225f, 0.225f, 0.225f), "time", timeToAnimate, "easetype", easing));
			} else if (curCentered == allLevelDemos [1]) {
				curCentered = allLevelDemos [0];
				backgrounds.ChangeToCityOrMore ();
				GUITween.ScaleTo (allLevelDemos [0], GUITween.Hash ("scale", new Vector3(centerScale, centerScale, centerScale), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [1], GUITween.Hash ("scale", new Vector3(0.3f, 0.3f, 0.3f), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [2], GUITween.Hash ("scale", new Vector3(0.225f, 0.225f, 0.225f), "time", timeToAnimate, "easetype", easing));
				GUITween.ScaleTo (allLevelDemos [3], GUITween.Hash ("scale", new Vector3(0.16875f, 0.16875f, 0.16875f), "time", timeToAnimate, "easetype", easing));
			}

			GUITween.MoveTo (blackDot, GUITween.Hash ("x", blackDot.transform.localPosition.x - 40, "time", timeToAnimate, "easetype", easing, "islocal", true));
			for (int i = 0; i < allLevelDemos.Length; i++) {
				GUITween.MoveTo (allLevelDemos [i], GUITween.Hash ("x", allLevelDemos [i].transform.localPosition.x + 400, "time", timeToAnimate, "easetype", easing, "islocal", true));
			}

		} else {
			AllAdsManager.HideBanner ();
			SimpleSceneFader.ChangeSceneWithFade ("Start");
		}
	}

	public void LoadCityLevel ()
	{
		// Tapping the city card when it is not centered steps back once, since card 0 lies to the
		// left of any other centered card.
		if (curCentered == allLevelDemos [0]) {
			SoundManager.PlayButtonClickSound ();
			AllAdsManager.HideBanner ();
			SimpleSceneFader.ChangeSceneWithFade ("City_Level_Select");
		} else {
			PreviousButtonReleased ();
		}
	}

	public void LoadForestLevel ()
	{

		// The forest opens only when it is centered and its unlock pref is 1; a locked forest only
		// prints a message.
		if (curCentered == allLevelDemos [1]) {
			if (PlayerPrefs.GetInt ("IsForestUnlocked", 0) == 1 ) {
				SoundManager.PlayButtonClickSound ();
				AllAdsManager.HideBanner ();
				SimpleSceneFader.ChangeSceneWithFade ("Forest_Level_Select");
			} else {
				print ("unlock this level with hearts.");
			}
		} else {
			// The card's anchored x tells which side of center it is on: positive means to the
			// right, so the carousel steps forward, and otherwise back. Each tap moves one card,
			// so from card 3 a forest tap first lands on the desert card.
			if (allLevelDemos [1].GetComponent<RectTransform> ().anchoredPosition.x > 0) {
				NextButtonReleased ();
			} else {
				PreviousButtonReleased ();
			}
		}

	}

	public void LoadDesertLevel ()
	{

		if (curCentered == allLevelDemos [2]) {
			if (PlayerPrefs.GetInt ("IsDesertUnlocked", 0) == 1) {
				SoundManager.PlayButtonClickSound ();
				AllAdsManager.HideBanner ();
				SimpleSceneFader.ChangeSceneWithFade ("Desert_Level_Select");
			} else {
				print ("unlock this level with hearts.");
			}
		} else {
			// Uses the same side test as the forest card, applied to the desert card's anchored x.
			if (allLevelDemos [2].GetComponent<RectTransform> ().anchoredPosition.x > 0) {
				NextButtonReleased ();
			} else {
				PreviousButtonReleased ();
			}
		}

	}

	public void LoadMoreButton ()
	{

		// The more card is last in the array, so when it is not centered a single forward step
		// moves toward it.
		if (curCentered == allLevelDemos [3]) {
			SoundManager.PlayButtonClickSound ();
			print ("More games to be loaded");
			AllAdsManager.ShowMoreGames ();
		} else {
			NextButtonReleased ();
		}

	}

	/// <summary>
	/// Both buttons are locked together because the Released handlers read only nextBtn's state.
	/// </summary>
	void DisableClicks ()
	{
		nextBtn.GetComponent<Button> ().interactable = false;
		prevBtnObjImageComponent.gameObject.GetComponent<Button> ().interactable = false;
	}

	/// <summary>
	/// Called by name through Invoke, so its name must match the string passed there.
	/// </summary>
	void EnableClicks ()
	{
		nextBtn.GetComponent<Button> ().interactable = true;
		prevBtnObjImageComponent.gameObject.GetComponent<Button> ().interactable = true;
	}

}
