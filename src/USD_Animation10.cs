/*
 * Sizes the first child of this UI rect from the rect's own size, springs it up from zero scale
 * over 1s after a 0.5s delay, then removes this component at 1.5s.
 */
using UnityEngine;

public class USD_Animation10 : MonoBehaviour {

	private float newScale = 0.8f;

	// Use this for initialization
	void Start () {

		//get and set the new scale
		GetAndSetNewScale ();

		float time = 1f;
		float delay = 0.5f;
		GameObject go = (transform.GetChild (0).gameObject);
		GUITween.ScaleFrom (go, GUITween.Hash ("scale", new Vector3 (0f, 0f, 0f),
			"time", time,
			"delay", delay,
			"islocal", true,
			"easetype", GUITween.EaseType.spring,
			"looptype", GUITween.LoopType.none));

		//Destroy this script when done
		Destroy (GetComponent<USD_Animation10> (), delay + time);
	}

	private void GetAndSetNewScale ()
	{
		float parentWidth = gameObject.GetComponent<RectTransform> ().sizeDelta.x;
		float parentHeight = gameObject.GetComponent<RectTransform> ().sizeDelta.y;

		GameObject go = (transform.GetChild (0).gameObject);

		// At a 475 by 310 rect, newScale = 0.8 / 2 * (1 + 1) = 0.8, so scaleFactor is the scale at
		// that size; halving both sides halves it to 0.4.
		float scaleFactor = 0.8f;

		//find out the newScale
		newScale = scaleFactor / 2 * (parentHeight / 310 + parentWidth / 475);

		go.transform.localScale = new Vector3 (newScale, newScale, newScale);
	}
}
