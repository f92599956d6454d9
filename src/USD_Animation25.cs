using UnityEngine;

/// <summary>
/// Two hearts pop in at the centre, then slide out to either side.
/// </summary>
public class USD_Animation25 : MonoBehaviour
{

	private float time = 1f;
	private float delay = 0.5f;

	private float newScale = 0.8f;
	private float newPosition = 90f;

	// Use this for initialization
	void Start ()
	{

		//get and set the new scale  and position
		GetAndSetNewScaleAndPosition ();


		// Only the first two children are animated and they must exist.
		for (int i = 0; i < 2; i++) {
			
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
		}

		//Destroy this script when done
		Destroy (GetComponent<USD_Animation25> (), delay + time);
	}


	//add infinite animation
	private void AddInfiniteAnimation ()
	{
		for (int i = 0; i < 2; i++) {

			GameObject go = (transform.GetChild (i).gameObject);

			//remove the older GUIEffects
			if (go.GetComponent<GUIEffects> () != null) {
				Destroy (go.GetComponent<GUIEffects> ());

				//remove the older GUITweens
				if (go.GetComponent<GUITween> () != null) {
					Destroy (go.GetComponent<GUITween> ());
				}
			}

			GUIEffects ds = go.AddComponent<GUIEffects> ();

			ds.isPopUp = true;
			ds.popUpStartValue = 0.8f;
			ds.scaleEffectSpeed = 4f;
			ds.scaleLoopType = GUITween.LoopType.pingPong;
			ds.scaleEaseType = GUITween.EaseType.linear;
		}

		//Destroy this script when done
		Destroy (GetComponent<USD_Animation25> (), delay + time);

	}

	private void GetAndSetNewScaleAndPosition ()
	{
		float parentWidth = gameObject.GetComponent<RectTransform> ().sizeDelta.x;
		float parentHeight = gameObject.GetComponent<RectTransform> ().sizeDelta.y;
        
		for (int i = 0; i < 2; i++) {
			GameObject go = (transform.GetChild (i).gameObject);

			float scaleFactor = 0.8f;

			//find out the newScale
			newScale = scaleFactor / 2 * (parentHeight / 310 + parentWidth / 475);

			go.transform.localScale = new Vector3 (newScale, newScale, newScale);

			//find the new Positions of hearts according to newScale
			newPosition = 90f * newScale;

			if (i == 0) {
				go.transform.localPosition = new Vector3 (-1f * newPosition, 0f, 0f);
			} else if (i == 1) {
				go.transform.localPosition = new Vector3 (newPosition, 0f, 0f);
			}
		}
	}
}
