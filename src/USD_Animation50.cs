using UnityEngine;

/// <summary>
/// Like the hundred-heart variant but with five small hearts, and a main heart found by its
/// position in the child list.
/// </summary>
public class USD_Animation50 : MonoBehaviour
{

	private float parentWidth;
	private float parentHeight;
	private float newScale = 1f;

	// Use this for initialization
	void Start ()
	{

		//get and set the new scale
		GetAndSetNewScale ();

		parentWidth = gameObject.GetComponent<RectTransform> ().sizeDelta.x;
		parentHeight = gameObject.GetComponent<RectTransform> ().sizeDelta.y;

		//animate the main heart
		AnimateMainHeart ();

		//set the small hearts to position 0,0
		CenterTheSmallHearts ();
		//move small hearts
		AnimateSmallHearts ();

	}

	private void GetAndSetNewScale ()
	{
		float parentWidth = gameObject.GetComponent<RectTransform> ().sizeDelta.x;
		float parentHeight = gameObject.GetComponent<RectTransform> ().sizeDelta.y;

		// The main heart must be the third child from the end; a change to the child order makes
		// this pick the wrong object.
		GameObject go = (transform.GetChild (transform.childCount - 3).gameObject);

		float scaleFactor = 1f;

		//find out the newScale
		newScale = scaleFactor / 2 * (parentHeight / 310 + parentWidth / 475);

		go.transform.localScale = new Vector3 (newScale, newScale, newScale);
	}

	private void CenterTheSmallHearts ()
	{
		// The small hearts are the first five children.
		for (int i = 0; i < 5; i++) {
			GameObject go = (transform.GetChild (i).gameObject);
			go.transform.localPosition = new Vector3 (0f, 0f, 0f);
		}
	}

	//animate the main heart
	public void AnimateMainHeart ()
	{
		float time = 1f;
		float delay = 0.5f;

		GameObject go = (transform.GetChild (transform.childCount - 3).gameObject);

		// A leftover tween means an earlier run; reset to the final scale so ScaleFrom does not
		// end at a partial size.
		if (go.GetComponent<GUITween> () != null) {
			//remove the older GUITweens
			Destroy (go.GetComponent<GUITween> ());

			//put it at its original scale
			go.transform.localScale = new Vector3 (newScale, newScale, newScale);
		}

		GUITween.ScaleFrom (go, GUITween.Hash ("scale", new Vector3 (0f, 0f, 0f),
			"time", time,
			"delay", delay,
			"islocal", true,
			"easetype", GUITween.EaseType.spring,
			"looptype", GUITween.LoopType.none));
	}



	//animate the small hearts
	public void AnimateSmallHearts ()
	{
		//remove the older GUITweens
		RemoveTweens ();

		// For a 475x310 panel this removes 75 each way, leaving 400x235, so hearts pick points
		// within ±200 by ±117.5.
		float smallerWidth = parentWidth * 75 / 475;
		float smallerHeight = parentHeight * 75 / 310;

		parentWidth = parentWidth - smallerWidth;
		parentHeight = parentHeight - smallerHeight;

		float smallWidth = (-1) * (parentWidth / 2);
		float smallWidth2 = parentWidth / 2;
		float smallHeight = (-1) * (parentHeight / 2);
		float smallHeight2 = parentHeight / 2;


		//set random duration and delay
		float duration = Random.Range (0f, 10f);
		// Movement and EnableSmallHearts share this delay, so the hearts appear just as they start
		// to move.
		float delay = 2f; //i am doing this because hearts are scaled to 0 and so are intensive

		//after delay time, activate the small hearts and place them at scale of 0.4f
		Invoke ("EnableSmallHearts", delay);

		for (int i = 0; i < 5; i++) {
			GameObject go = (transform.GetChild (i).gameObject);

			Vector3 newPosition = new Vector3 (Random.Range (smallWidth, smallWidth2),
				                      Random.Range (smallHeight, smallHeight2), 0f);

			GUITween.MoveTo (go, GUITween.Hash (
					"position", newPosition,
					"time", duration,
					"delay", delay,
					"islocal", true,
					"easetype", GUITween.EaseType.linear,
					"looptype", GUITween.LoopType.none,
					"oncomplete", "MoveAgain",
					"oncompletetarget", gameObject,
					"oncompleteparams", go
				));
		}

		//restore size of parent
		parentWidth = parentWidth + smallerWidth;
		parentHeight = parentHeight + smallerHeight;

	}

	private void RemoveTweens ()
	{
		for (int i = 0; i < 5; i++) {
			//remove all tweening
			GameObject go = (transform.GetChild (i).gameObject);
			//remove the older GUITweens
			if (go.GetComponent<GUITween> () != null) {
				Destroy (go.GetComponent<GUITween> ());
			}

			//set their values back to 0
			go.transform.localPosition = new Vector3 (0f, 0f, 0f);
			go.transform.localScale = new Vector3 (0f, 0f, 0f);
		}
	}

	//after delay time, make the small hearts visible at scale 0.4
	private void EnableSmallHearts ()
	{
		for (int i = 0; i < 5; i++) {
			GameObject go = (transform.GetChild (i).gameObject);

			// Visible size is 40 percent of the main heart's scale.
			go.transform.localScale = newScale * new Vector3 (0.4f, 0.4f, 0.4f);
		}
	}


	//move the small hearts again
	private void MoveAgain (GameObject go)
	{
		float smallerWidth = parentWidth * 75 / 475;
		float smallerHeight = parentHeight * 75 / 310;

		// Shrinks the stored size and restores it before returning; both halves must stay or the
		// area drifts with each call.
		parentWidth = parentWidth - smallerWidth;
		parentHeight = parentHeight - smallerHeight;

		float width = (-1) * (parentWidth / 2);
		float width2 = parentWidth / 2;
		float height = (-1) * (parentHeight / 2);
		float height2 = parentHeight / 2;


		//set random duration
		float duration = Random.Range (0f, 10f);
		float delay = 0f;

		Vector3 newPosition = new Vector3 (Random.Range (width, width2),
			                      Random.Range (height, height2), 0f);

		GUITween.MoveTo (go, GUITween.Hash (
				"position", newPosition,
				"time", duration,
				"delay", delay,
				"islocal", true,
				"easetype", GUITween.EaseType.linear,
				"looptype", GUITween.LoopType.none,
				"oncomplete", "MoveAgain",
				"oncompletetarget", gameObject,
				"oncompleteparams", go
			));

		//restore size of parent
		parentWidth = parentWidth + smallerWidth;
		parentHeight = parentHeight + smallerHeight;
	}
}
