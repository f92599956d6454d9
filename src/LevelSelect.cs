/*
 * Drives a level-select screen that slides a strip of levels sideways in 800-unit pages. Start
 * fills the heart and star counters from saved preferences. Update swaps the previous button's
 * sprite and shows or hides the next button by the strip's position. Each button release locks
 * both buttons for the tween's length, then Invoke unlocks them. On the first page, Previous
 * leaves for World_Select instead of sliding.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect: MonoBehaviour
{
	
	public GameObject allLevels;
	public GameObject blackDot;
	public GameObject nextBtn;
	public Image prevBtnObjImageComponent;
	public Sprite backImage;
	public Sprite previousImage;
	public GameObject heartPanel;
	public GameObject starPanel;

	/// <summary>
	/// Tween length, also used as the Invoke delay, so input stays locked exactly as long as a
	/// slide.
	/// </summary>
	float timeToAnimate=.5f;
	GUITween.EaseType easing =  GUITween.EaseType.spring;

	void Start(){
		GetHeartAndStars ();
		DeleteDoubleThings.DeleteNow ();
	}

	void Update(){

		// -400 is half a page, so the test works even mid-tween: a strip starting at 0 sits near
		// -800 after one Next, which hides Next.
		if (allLevels.transform.localPosition.x < -400) {
			prevBtnObjImageComponent.sprite = previousImage;
			nextBtn.SetActive (false);
		} else {
			prevBtnObjImageComponent.sprite = backImage;
			nextBtn.SetActive (true);
		}
	}

	public void GetHeartAndStars(){
		
		Text heartNoText = heartPanel.transform.GetChild (1).gameObject.GetComponent<Text>();
		// Defaults to 10 lives and 0 stars when the keys are unset; child 1 of each panel must
		// hold the Text.
		heartNoText.text = string.Empty + PlayerPrefs.GetInt ("TotalLives",10);
		Text starText = starPanel.transform.GetChild (1).gameObject.GetComponent<Text>();
		starText.text = string.Empty + PlayerPrefs.GetInt ("TotalStars",0);

	}

	public void ShowHeartShop(){
		ShopManager.ShowHeartShop ();
		SoundManager.PlayButtonClickSound();
	}


	public void NextButtonClicked()
	{	
		// Pressing shrinks the button to half its 0.4 released scale as feedback.
		nextBtn.transform.localScale=new Vector3 (0.2f,0.2f,0.2f);
		SoundManager.PlayButtonClickSound();
	}

	public void NextButtonReleased()
	{	
		nextBtn.transform.localScale=new Vector3 (0.4f,0.4f,0.4f);
		DisableClicks ();
		// Invoke finds the method by this string, so renaming EnableClicks breaks it silently.
		Invoke ("EnableClicks",timeToAnimate);
		GUITween.MoveTo(blackDot, GUITween.Hash("x", blackDot.transform.localPosition.x+40, "time", timeToAnimate,  "easetype",easing,"islocal", true));
		GUITween.MoveTo(allLevels, GUITween.Hash("x", allLevels.transform.localPosition.x-800, "time",timeToAnimate,"easetype",easing,"islocal", true));
	}


	public void PreviousButtonClicked()
	{	
		prevBtnObjImageComponent.gameObject.transform.localScale=new Vector3 (0.2f,0.2f,0.2f);
		SoundManager.PlayButtonClickSound();
	}

	public void PreviousButtonReleased()
	{	
		prevBtnObjImageComponent.gameObject.transform.localScale=new Vector3 (0.4f,0.4f,0.4f);
		DisableClicks ();
		Invoke ("EnableClicks",timeToAnimate);
		// Uses the same -400 threshold as Update.
		if (allLevels.transform.localPosition.x < -400) {
			GUITween.MoveTo(blackDot, GUITween.Hash("x", blackDot.transform.localPosition.x - 40, "time", timeToAnimate,  "easetype",easing,"islocal", true));
			GUITween.MoveTo (allLevels, GUITween.Hash ("x", allLevels.transform.localPosition.x + 800, "time", timeToAnimate, "easetype", easing, "islocal", true));
		} else {
			AllAdsManager.HideBanner ();
			SimpleSceneFader.ChangeSceneWithFade ("World_Select");
		}
	}

	void DisableClicks(){
		nextBtn.GetComponent<Button> ().interactable = false;
		prevBtnObjImageComponent.gameObject.GetComponent<Button>().interactable=false;
	}

	void EnableClicks(){
		nextBtn.GetComponent<Button> ().interactable = true;
		prevBtnObjImageComponent.gameObject.GetComponent<Button>().interactable=true;
	}

}
