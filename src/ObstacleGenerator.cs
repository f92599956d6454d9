/*
 * Extends the track by instantiating one randomly chosen segment prefab for the current difficulty
 * just after lastSegment, and then makes that copy the new lastSegment. Start adds the first such
 * segment, and later ones come through the public CreateNewSegment.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleGenerator : MonoBehaviour {

	public enum CurrentStatus {EASY, MEDIUM, HARD};
	public CurrentStatus curStatus;

	/// <summary>
	/// Must be assigned before Start and carry a SegmentScript, since its position and length
	/// anchor the first placement.
	/// </summary>
	public GameObject lastSegment;

	public List<GameObject> easySegments = new List<GameObject> ();
	public List<GameObject> mediumSegments = new List<GameObject> ();
	public List<GameObject> hardSegments = new List<GameObject> ();

	// Use this for initialization
	void Start () {
		CreateNewSegment ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void CreateNewSegment ()
	{
		switch (curStatus) {
		case CurrentStatus.EASY : 
			CreateEasySegment ();
			break;
			
		case CurrentStatus.MEDIUM :
			CreateMediumSegment ();
			break;
			
		case CurrentStatus.HARD :
			CreateHardSegment ();
			break;
			
		}
	}

	void CreateEasySegment ()
	{
		// Integer Random.Range excludes the upper bound, so any index from 0 to Count-1 can come
		// up; the list needs at least one entry.
		int rand = Random.Range (0, easySegments.Count);
		// Places segments edge to edge by their centres: a last segment at x 10 with length 20 and
		// a new one of length 16 give 10 + 10 + 8 = 28.
		float x = lastSegment.transform.position.x + lastSegment.GetComponent<SegmentScript> ().segmentLength / 2 + easySegments [rand].GetComponent<SegmentScript> ().segmentLength / 2;
		float y = -3f;
		float z = 0f;
		lastSegment = Instantiate (easySegments [rand], new Vector3 (x, y, z), Quaternion.identity);
	}

	void CreateMediumSegment ()
	{
		int rand = Random.Range (0, mediumSegments.Count);
		float x = lastSegment.transform.position.x + lastSegment.GetComponent<SegmentScript> ().segmentLength / 2 + mediumSegments [rand].GetComponent<SegmentScript> ().segmentLength / 2;
		float y = -3f;
		float z = 0f;
		lastSegment = Instantiate (mediumSegments [rand], new Vector3 (x, y, z), Quaternion.identity);
	}

	void CreateHardSegment ()
	{
		int rand = Random.Range (0, hardSegments.Count);
		float x = lastSegment.transform.position.x + lastSegment.GetComponent<SegmentScript> ().segmentLength / 2 + hardSegments [rand].GetComponent<SegmentScript> ().segmentLength / 2;
		float y = -3f;
		float z = 0f;
		lastSegment = Instantiate (hardSegments [rand], new Vector3 (x, y, z), Quaternion.identity);
	}
	
}
