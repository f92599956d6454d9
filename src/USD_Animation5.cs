/*
 * Lays out the first three children of this UI rect, two above and one below its centre, scaled to
 * the rect's size, then springs each up from zero and out from the centre before this component
 * removes itself.
 */
using UnityEngine;

public class USD_Animation5 : MonoBehaviour
{

	private float newScale = 0.5f;
	private float newPositionX = 90f;
	private float newPositionY = 70f;

	// Use this for initialization
	void Start ()
	{
		//get and set the new scale and position
		GetAndSetNewScaleAndPosition ();

		// Each child grows from zero over 1s starting at 0.5s, then moves out from the centre over
		// 1s starting at 1.5s, so the scale finishes as the move begins.
		for (int i = 0; i < 3; i++) {

			float time = 1f;
			float delay = 0.5f;
			GameObject go = (transform.GetChild (i).gameObject);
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

			//Destroy this script when done
			Destroy (GetComponent<USD_Animation5> (), delay + time);
		}
	}

	private void GetAndSetNewScaleAndPosition ()
	{
		float parentWidth = gameObject.GetComponent<RectTransform> ().sizeDelta.x;
		float parentHeight = gameObject.GetComponent<RectTransform> ().sizeDelta.y;

		for (int i = 0; i < 3; i++) {
			GameObject go = (transform.GetChild (i).gameObject);

			float scaleFactor = 0.5f;

			//find out the newScale
			newScale = scaleFactor / 2 * (parentHeight / 310 + parentWidth / 475);

			go.transform.localScale = new Vector3 (newScale, newScale, newScale);

			//find the new Positions of hearts according to newScale
			newPositionX = 90f * newScale;
			newPositionY = 70f * newScale;

			// At a 475 by 310 rect newScale is 0.5, giving (-45, 35), (45, 35) and (0, -35); the
			// offsets scale with the rect.
			if (i == 0) {
				go.transform.localPosition = new Vector3 (-1f * newPositionX, newPositionY, 0f);
			} else if (i == 1) {
				go.transform.localPosition = new Vector3 (newPositionX, newPositionY, 0f);
			} else if (i == 2) {
				go.transform.localPosition = new Vector3 (0f, -1f * newPositionY, 0f);
			}
		}
	}
}
