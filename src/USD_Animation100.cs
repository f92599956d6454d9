using UnityEngine;

/// <summary>
/// Main hearts pop in and slide apart while the first ten children, the small hearts, drift
/// randomly inside the panel forever.
/// </summary>
public class USD_Animation100 : MonoBehaviour
{


	private float parentWidth;
	private float parentHeight;
	private float newScale = 1f;
	private float newPosition = 90f;

	// Use this for initialization
	void Start ()
	{

		//get and set the new scale
		GetAndSetNewScaleAndPosition ();

		// These fields feed the small-heart drift area; the sizing method reads its own locals, so
		// the order of these two steps does not matter.
		parentWidth = gameObject.GetComponent<RectTransform> ().sizeDelta.x;
		parentHeight = gameObject.GetComponent<RectTransform> ().sizeDelta.y;

		//animate the main heart
		AnimateMainHeart ();

		//set the small hearts to position 0,0
		CenterTheSmallHearts ();
		//move small hearts
		AnimateSmallHearts ();

	}

	private void CenterTheSmallHearts ()
	{
		// Assumes the first ten children are the small hearts; fewer children makes GetChild
		// throw.
		for (int i = 0; i < 10; i++) {
			GameObject go = (transform.GetChild (i).gameObject);
			go.transform.localPosition = new Vector3 (0f, 0f, 0f);
		}
	}

	private void GetAndSetNewScaleAndPosition ()
	{
		float parentWidth = gameObject.GetComponent<RectTransform> ().sizeDelta.x;
		float parentHeight = gameObject.GetComponent<RectTransform> ().sizeDelta.y;

		int number = 0;
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild (i).gameObject.name == "Main Heart") {

				GameObject go = (transform.GetChild (i).gameObject);

				float scaleFactor = 1f;

				//find out the newScale
				newScale = scaleFactor / 2 * (parentHeight / 310 + parentWidth / 475);

				go.transform.localScale = new Vector3 (newScale, newScale, newScale);

				//find the new Positions of hearts according to newScale
				newPosition = 90f * newScale;

				if (number == 0) {
					go.transform.localPosition = new Vector3 (-1f * newPosition, 0f, 0f);
				} else if (number == 1) {
					go.transform.localPosition = new Vector3 (newPosition, 0f, 0f);
				}

				number++;
			}
		}
	}


	//animate the main heart
	public void AnimateMainHeart ()
	{
		float time = 1f;
		float delay = 0.5f;

		int number = 0;
		for (int i = 0; i < transform.childCount; i++) {
			if (transform.GetChild (i).gameObject.name == "Main Heart") {

				GameObject go = (transform.GetChild (i).gameObject);

				// If a tween is still attached from an earlier call, the heart is put back at its
				// final scale and position before starting again, because the From tweens read the
				// current transform as their target.
				if (go.GetComponent<GUITween> () != null) {
					//remove the older GUITweens
					Destroy (go.GetComponent<GUITween> ());

					//remove the older GUITweens again because sometimes it doesnt delet the first time itself
					if (go.GetComponent<GUITween> () != null) {
						Destroy (go.GetComponent<GUITween> ());
					}

					go.transform.localScale = new Vector3 (newScale, newScale, newScale);

					if (number == 0) {
						go.transform.localPosition = new Vector3 (-1f * newPosition, 0f, 0f);
					} else {
						go.transform.localPosition = new Vector3 (newPosition, 0f, 0f);
					}
				}

				// Starts only after the scale-in has ended (delay + time), so the hearts grow at
				// the centre and then slide out.
				GUITween.MoveFrom (go, GUITween.Hash ("position", new Vector3 (0f, 0f, 0f),
					"time", time,
					"delay", delay + time,
					"islocal", true,
					"easetype", GUITween.EaseType.spring,
					"looptype", GUITween.LoopType.none));

				GUITween.ScaleFrom (go, GUITween.Hash ("scale", new Vector3 (0f, 0f, 0f),
					"time", time,
					"delay", delay,
					"islocal", true,
					"easetype", GUITween.EaseType.spring,
					"looptype", GUITween.LoopType.none));

				number++;

			}
		}
	}



	//animate the small hearts
	public void AnimateSmallHearts ()
	{
		//remove the older GUITweens
		RemoveTweens ();


		// Shrinks the drift area by 75/475 of the width and 75/310 of the height so small hearts
		// stay inside the panel edges.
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
		// The hearts stay at zero scale until EnableSmallHearts runs at this same delay, so
		// movement and visibility begin together.
		float delay = 2f; //i have to do this as they are scaled to 0 and so are intensive

		//after delay time, activate the small hearts and place them at scale of 0.4f
		Invoke ("EnableSmallHearts", delay);

		for (int i = 0; i < 10; i++) {
			GameObject go = (transform.GetChild (i).gameObject);

			Vector3 newPosition = new Vector3 (Random.Range (smallWidth, smallWidth2),
				                      Random.Range (smallHeight, smallHeight2), 0f);

			// Each completed move calls MoveAgain with the same heart, which keeps the drift going
			// indefinitely.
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
		for (int i = 0; i < 10; i++) {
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
		for (int i = 0; i < 10; i++) {
			GameObject go = (transform.GetChild (i).gameObject);

			// The small hearts follow the main heart's scale at 40 percent.
			go.transform.localScale = newScale * new Vector3 (0.4f, 0.4f, 0.4f);
		}
	}


	//move the small hearts again
	private void MoveAgain (GameObject go)
	{
		float smallerWidth = parentWidth * 75 / 475;
		float smallerHeight = parentHeight * 75 / 310;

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
