/*
 * Warns every frame while the difficulty or length is unset, and once the run has started replaces
 * itself after scrolling past its own length.
 */
using UnityEngine;

public class SegmentScript : MonoBehaviour {

	public enum Difficulty {NONE, EASY, MEDIUM, HARD};

	public Difficulty segmentDifficulty;

	public float segmentLength;

	ObstacleGenerator obstGen;

	// Use this for initialization
	void Start () {
		obstGen = Camera.main.GetComponent<ObstacleGenerator> ();
	}
	
	// Update is called once per frame
	void Update () {

		if (segmentDifficulty == Difficulty.NONE) {
			Debug.Log ("Please choose the difficulty level of this segment = " + gameObject.name);
		}

		if (segmentLength == 0f) {
			Debug.Log ("Please set the length of this segment = " + gameObject.name);
		}


		if (Movement.isStarted) {
			// With segmentLength 20 this fires at local x of -20 or below, and the next segment is
			// requested before this one is destroyed.
			if (transform.localPosition.x <= -1f * segmentLength) {
				obstGen.CreateNewSegment ();
				Destroy (gameObject);
			}
		}


	
	}
}
