/*
 * Builds level obstacles one at a time at positionToCreate. Most come from an assigned prefab,
 * while railings, bus and truck are built as bare objects carrying only a SpriteRenderer. Every
 * created object goes through DoCommonThings, which places it and parents it under a scene object
 * named Environment, creating that object at the origin if it is absent. The same step tags the
 * object Obstacle, records it in lastCreated, gives it a trigger BoxCollider2D when it has none,
 * and recounts the stats. The counters are rebuilt by scanning Environment's direct children by
 * name prefix, so they reflect what is in the scene rather than a running tally.
 * DeleteLastCreatedGameObject and RefreshLastGameObject keep lastCreated pointing at the last
 * remaining child.
 */
using UnityEngine;

public class ObstacleCreatorScript : MonoBehaviour {

	public Sprite horizontalRailings;
	public Sprite inclinedRailings;
	public Sprite bus;
	public Sprite truck;
	public GameObject checkPointMarker;
	public GameObject endPointMarker;
	public GameObject pot1;
	public GameObject pot2;
	public GameObject pot3;
	public GameObject star;
	public GameObject trophy;
	public GameObject car;
	public GameObject tree;
	public GameObject trafficObstacle;
	public GameObject electricPole;
	public GameObject drum;

	[HideInInspector]
	public Vector3 positionToCreate;
	
	[HideInInspector]
	public Object lastCreated;
	
	[HideInInspector]
	public bool resetPositionAfterCreation;
	
	// stats

	[HideInInspector]
	public int starsCreated;
	
	/// <summary>
	/// These per-kind counters are never incremented at creation; GetCreatedStats zeroes and
	/// recomputes all of them from the scene each time.
	/// </summary>
	[HideInInspector]
	public int trophiesCreated;
	
	[HideInInspector]
	public int carCreated;
	
	[HideInInspector]
	public int pot1Created;
	
	[HideInInspector]
	public int pot2Created;
	
	[HideInInspector]
	public int pot3Created;
	
	[HideInInspector]
	public int busCreated;
	
	[HideInInspector]
	public int truckCreated;
	
	[HideInInspector]
	public int poleCreated;
	
	[HideInInspector]
	public int drumCreated;
	
	[HideInInspector]
	public int treeCreated;
	
	[HideInInspector]
	public int trafficCreated;
	
	[HideInInspector]
	public int horizontalRailingCreated;
	
	[HideInInspector]
	public int inclinedRailingsCreated;
	
	[HideInInspector]
	public int totalCreated;
	
	[HideInInspector]
	public bool showDetails;

	/// <summary>
	/// Creates the Environment parent on first use so every obstacle shares one root; the second
	/// Find then picks up either the existing or the new object.
	/// </summary>
	void MakeChildOfEnvironment (GameObject go)
	{
		if (GameObject.Find ("Environment") == null) {
			GameObject parentObstacle = new GameObject ();
			parentObstacle.name = "Environment";
			parentObstacle.transform.position = new Vector3 (0f, 0f, 0f);
		}
		go.transform.SetParent (GameObject.Find ("Environment").transform);
		go.tag = "Obstacle";
		lastCreated = go;

		// The reset runs after ChangePosition has already applied the position in DoCommonThings,
		// so the object just created keeps its place.
		if (resetPositionAfterCreation) {
			positionToCreate = new Vector3 (0f, 0f, 0f);
		}
	}

	void ChangePosition (GameObject go)
	{
		// Instantiated prefabs already spawn here, but objects built with new GameObject start at
		// the world origin and rely on this step.
		go.transform.position = positionToCreate;
	}

	void AddBoxCollider (GameObject go)
	{
		// Only adds a collider when none exists, so a prefab's own BoxCollider2D keeps whatever
		// isTrigger value it came with.
		if (go.GetComponent<BoxCollider2D> () == null) {
			go.AddComponent<BoxCollider2D> ();	
			go.GetComponent<BoxCollider2D> ().isTrigger = true;
		}
	}

	void DoCommonThings (GameObject go)
	{
		// Order matters: the position must be applied before MakeChildOfEnvironment may zero
		// positionToCreate, and the stats run last so the new child is already counted.
		ChangePosition (go);
		MakeChildOfEnvironment (go);
		AddBoxCollider (go);
		GetCreatedStats ();
	}

	void GetCreatedStats ()
	{
		// Everything starts at 0, so when no Environment object exists all counts, including
		// totalCreated, stay at 0.
		starsCreated = 0;
		trophiesCreated = 0;
		carCreated = 0;
		pot1Created = 0;
		pot2Created = 0;
		pot3Created = 0;
		busCreated = 0;
		truckCreated = 0;
		poleCreated = 0;
		drumCreated = 0;
		treeCreated = 0;
		trafficCreated = 0;
		horizontalRailingCreated = 0;
		inclinedRailingsCreated = 0;
		totalCreated = 0;

		if (GameObject.Find ("Environment") != null) {
			Transform t = GameObject.Find ("Environment").transform;
			
			for (int i=0; i<t.childCount; i++) {
				// Matching is by name prefix. Instantiated copies take the prefab's name plus
				// (Clone), so a prefab named Tree still counts as Tree. The railing counters match
				// the names set in CreateHorizontalRailings and CreateInclinedRailings.
				if (t.GetChild (i).gameObject.name.StartsWith ("Star")) {
					starsCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Trophy")) {
					trophiesCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Car")) {
					carCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Pot 1")) {
					pot1Created++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Pot 2")) {
					pot2Created++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Pot 3")) {
					pot3Created++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Bus")) {
					busCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Truck")) {
					truckCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Electric")) {
					poleCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Drum")) {
					drumCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Tree")) {
					treeCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Traffic")) {
					trafficCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Simple")) {
					horizontalRailingCreated++;
				}
				if (t.GetChild (i).gameObject.name.StartsWith ("Inclined")) {
					inclinedRailingsCreated++;
				}
				
			}

			// Counts every direct child, including ones no prefix matches, such as checkpoint or
			// end markers, so it can exceed the sum of the other counters.
			totalCreated = t.childCount;
			
		}
	}

	/// <summary>
	/// Takes the last child in hierarchy order as lastCreated. With no Environment or no children
	/// it only logs and leaves lastCreated as it was, but the stats are recomputed in every case.
	/// </summary>
	public void RefreshLastGameObject ()
	{
		if (GameObject.Find ("Environment") == null) {
			Debug.Log ("No obstacles were created from this script");
		} else {
			Transform t = GameObject.Find ("Environment").transform;
			if (t.childCount > 0) {
				lastCreated = t.GetChild (t.childCount - 1).gameObject;
			} else {
				Debug.Log ("Environment game object was found, But no child obstacles are there.");
			}
		}

		GetCreatedStats ();
	}

	public void DeleteLastCreatedGameObject ()
	{
		// DestroyImmediate removes the object at once, so the refresh that follows already sees
		// the shorter child list and selects the previous child.
		DestroyImmediate (lastCreated as GameObject);
		RefreshLastGameObject ();
	}

	/// <summary>
	/// All prefab creators share this shape: an unassigned prefab only logs and creates nothing,
	/// otherwise a copy spawns at positionToCreate with no rotation.
	/// </summary>
	public void CreatePotOne ()
	{
		if (pot1 != null) {
			GameObject temp = Instantiate (pot1, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("pot1 prefab is not assigned");
		}
	}
	
	public void CreatePotTwo ()
	{
		if (pot2 != null) {
			GameObject temp = Instantiate (pot2, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("pot2 prefab is not assigned");
		}
	}
	
	public void CreatePotThree ()
	{
		if (pot3 != null) {
			GameObject temp = Instantiate (pot3, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("pot3 prefab is not assigned");
		}
	}
	
	public void CreateCheckPoint ()
	{
		if (checkPointMarker != null) {
			GameObject temp = Instantiate (checkPointMarker, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("checkPointMarker prefab is not assigned");
		}
	}
	
	public void CreateEndMarker ()
	{
		if (endPointMarker != null) {
			GameObject temp = Instantiate (endPointMarker, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("endPointMarker prefab is not assigned");
		}
	}
	
	public void CreateDrum ()
	{
		if (drum != null) {
			GameObject temp = Instantiate (drum, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("drum prefab is not assigned");
		}
	}
	
	public void CreateHorizontalRailings ()
	{
		GameObject temp = new GameObject ();
		// The name must start with Simple for GetCreatedStats to count this object as a horizontal
		// railing.
		temp.name = "Simple Railings";
		temp.AddComponent<SpriteRenderer> ();
		SpriteRenderer t = temp.GetComponent<SpriteRenderer> ();
		t.sprite = horizontalRailings;
		// Sprite-built objects draw on the Obstacles sorting layer at order 1; DoCommonThings then
		// adds their BoxCollider2D after the sprite is set.
		t.sortingLayerName = "Obstacles";
		t.sortingOrder = 1;
		DoCommonThings (temp);
	}
	
	public void CreateInclinedRailings ()
	{
		GameObject temp = new GameObject ();
		temp.name = "Inclined Railings";
		temp.AddComponent<SpriteRenderer> ();
		SpriteRenderer t = temp.GetComponent<SpriteRenderer> ();
		t.sprite = inclinedRailings;
		t.sortingLayerName = "Obstacles";
		t.sortingOrder = 1;
		DoCommonThings (temp);
	}
	
	public void CreateBus ()
	{
		GameObject temp = new GameObject ();
		// Named Bus so the Bus prefix in GetCreatedStats counts it; CreateTruck follows the same
		// steps with the Truck name and sprite.
		temp.name = "Bus";
		temp.AddComponent<SpriteRenderer> ();
		SpriteRenderer t = temp.GetComponent<SpriteRenderer> ();
		t.sprite = bus;
		t.sortingLayerName = "Obstacles";
		t.sortingOrder = 1;
		DoCommonThings (temp);
	}
	
	public void CreateTruck ()
	{
		GameObject temp = new GameObject ();
		temp.name = "Truck";
		temp.AddComponent<SpriteRenderer> ();
		SpriteRenderer t = temp.GetComponent<SpriteRenderer> ();
		t.sprite = truck;
		t.sortingLayerName = "Obstacles";
		t.sortingOrder = 1;
		DoCommonThings (temp);
	}
	
	public void CreateTree ()
	{
		if (tree != null) {
			GameObject temp = Instantiate (tree, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("tree prefab is not assigned");
		}
	}
	
	public void CreateTrafficObstacle ()
	{
		if (trafficObstacle != null) {
			GameObject temp = Instantiate (trafficObstacle, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("trafficObstacle prefab is not assigned");
		}
	}
	
	public void CreateElectricPole ()
	{
		if (electricPole != null) {
			GameObject temp = Instantiate (electricPole, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("electricPole prefab is not assigned");
		}
	}
	
	public void CreateStar ()
	{
		if (star != null) {
			GameObject temp = Instantiate (star, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("star prefab is not assigned");
		}
	}
	
	public void CreateTrophy ()
	{
		if (trophy != null) {
			GameObject temp = Instantiate (trophy, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("trophy prefab is not assigned");
		}
	}
	
	public void CreateCar ()
	{
		if (car != null) {
			GameObject temp = Instantiate (car, positionToCreate, Quaternion.identity);
			DoCommonThings (temp);
		} else {
			Debug.Log ("car prefab is not assigned");
		}
	}

}
