/*
 * Works on a parent whose children are floor pieces laid out in order. At Start it builds a
 * flipped, collider-free copy of every non-marker child under a new object and then removes
 * itself. Its public methods build the collision: AddCollidersNow gives each piece an edge
 * collider and a fresh EdgeAdjusterScript, TrimColliders shortens edges where pieces meet,
 * DestroyColliders undoes both, and CreateSlopeTriggers adds one trigger per run of slopes.
 * TrimColliders needs the EdgeAdjusterScript added by AddCollidersNow on each piece it adjusts.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllFloorsScript : MonoBehaviour {

	/// <summary>
	/// Set by TrimColliders and cleared by DestroyColliders; TrimColliders does not check it, so a
	/// second call makes all its adjustments again.
	/// </summary>
	[HideInInspector]
	public bool collidersTrimmed;

	void Start () {
		DuplicateMe();
	}
	
	void DuplicateMe(){

		GameObject parentGO = new GameObject();
		parentGO.name = string.Empty + gameObject.name + " - Duplicate";
		parentGO.transform.position = Vector3.zero;
	
		for(int i=0; i< transform.childCount; i++){

			if(!transform.GetChild(i).gameObject.name.Contains("Marker")){
				GameObject childClone = Instantiate(transform.GetChild(i).gameObject, transform.GetChild(i).localPosition, Quaternion.identity);

				Vector3 translation = childClone.transform.localPosition;
				// Shifts the clone down by its sprite's height, so each copied child needs a
				// SpriteRenderer with a sprite.
				translation.y -= childClone.GetComponent<SpriteRenderer>().sprite.bounds.size.y;
				childClone.transform.localPosition = translation;

				float newLocalScaleX = childClone.transform.localScale.x;
				float newLocalScaleY = -1f * childClone.transform.localScale.y;

				// Trace: a child with x scale -1 gives a clone with x 1; a positive x is kept. The
				// y scale is always negated and z is set to 0.
				if(transform.GetChild(i).localScale.x < 0){
					newLocalScaleX = -1f * newLocalScaleX;
				}
				else{
					newLocalScaleX = 1f * newLocalScaleX;
				}

				childClone.transform.localScale = new Vector3(newLocalScaleX, newLocalScaleY, 0f);

				// Destroy is deferred to frame end, so the copied collider and adjuster still
				// exist while this loop runs.
				Destroy(childClone.GetComponent<EdgeCollider2D>());

				if(childClone.GetComponent<EdgeAdjusterScript>() != null){
					Destroy(childClone.GetComponent<EdgeAdjusterScript>());
				}

				childClone.transform.SetParent(parentGO.transform);
			}
		}
		DestroyMe();
	}

	void DestroyMe(){
		Destroy(GetComponent<AllFloorsScript>());
	}

	// Add colliders to the floors
	public void AddCollidersNow(){

		for(int i=0; i< transform.childCount; i++){
			// CreateCollidersNow removes the AddCollider at once, so each call here adds and finds
			// a fresh one.
			transform.GetChild(i).gameObject.AddComponent<AddCollider>();

			transform.GetChild(i).gameObject.GetComponent<AddCollider>().CreateCollidersNow();

			// DestroyImmediate removes each adjuster at once, so the loop ends with none left and
			// exactly one new adjuster is added.
			while(transform.GetChild(i).gameObject.GetComponent<EdgeAdjusterScript>() != null){
				DestroyImmediate(transform.GetChild(i).gameObject.GetComponent<EdgeAdjusterScript>());
			}

			transform.GetChild(i).gameObject.AddComponent<EdgeAdjusterScript>();
		}
	}

	public void DestroyColliders(){
		for(int i=0; i< transform.childCount; i++){
			// Removes one EdgeCollider2D and one adjuster per child; extra colliders from repeated
			// AddCollidersNow calls stay.
			DestroyImmediate(transform.GetChild(i).gameObject.GetComponent<EdgeCollider2D>());
			DestroyImmediate(transform.GetChild(i).gameObject.GetComponent<EdgeAdjusterScript>());
		}
		collidersTrimmed = false;
	}

	public void TrimColliders(){

		for(int i=0; i< transform.childCount; i++) {
			GameObject currentGO = transform.GetChild(i).gameObject;

			// The last child is skipped in each check because it has no next piece to look at.
			if(currentGO.name == "Slope Down" && i != transform.childCount - 1){

				GameObject nextGO = transform.GetChild(i+1).gameObject;

				if(nextGO.name == "Start Floor" || nextGO.name == "End Floor"){

					// The next floor's facing decides which end is moved: positive x scale moves
					// its first point, otherwise its second.
					if(nextGO.transform.localScale.x > 0){
						for(int j=0; j< 3; j++){
							nextGO.GetComponent<EdgeAdjusterScript>().FirstPointPlus();
						}
					}
					else{
						for(int j=0; j< 3; j++){
							nextGO.GetComponent<EdgeAdjusterScript>().SecondPointMinus();
						}
					}
				}
			}

			if(currentGO.name == "End Floor" && i != transform.childCount - 1){

				GameObject nextGO = transform.GetChild(i+1).gameObject;

				if(nextGO.name == "Slope Up"){
					// An End Floor is trimmed on its own second point: 93 calls before a Slope Up,
					// 3 before a Slope Down.
					for(int j=0; j< 93; j++){
						currentGO.GetComponent<EdgeAdjusterScript>().SecondPointMinus();
					}
				}

				if(nextGO.name == "Slope Down"){
					for(int j=0; j< 3; j++){
						currentGO.GetComponent<EdgeAdjusterScript>().SecondPointMinus();
					}
				}
			}

			if(currentGO.name == "Slope Up" && i != transform.childCount - 1){

				GameObject nextGO = transform.GetChild(i+1).gameObject;

				if(nextGO.name == "Start Floor" || nextGO.name == "End Floor"){

					if(nextGO.transform.localScale.x > 0){
						for(int j=0; j< 86; j++){
							nextGO.GetComponent<EdgeAdjusterScript>().FirstPointPlus();
						}
						// After 86 steps, one smaller 0.003 step finishes the trim; then the step goes
						// back to 0.005.
						nextGO.GetComponent<EdgeAdjusterScript>().offsetValue = 0.003f;
						nextGO.GetComponent<EdgeAdjusterScript>().FirstPointPlus();
						nextGO.GetComponent<EdgeAdjusterScript>().offsetValue = 0.005f;
					}
					else{
						// A mirrored floor after a Slope Up gets 43 calls on its second point
						// instead of 87 on its first.
						for(int j=0; j< 43; j++){
							nextGO.GetComponent<EdgeAdjusterScript>().SecondPointMinus();
						}
					}
				}
			}
		}
		collidersTrimmed = true;
	}

	public void CreateSlopeTriggers(){

		GameObject parentGO = null;

		// An existing "Slope Triggers" parent is reused; a new one is made only when none exists.
		if(GameObject.Find("Slope Triggers") == null){
			parentGO = new GameObject();
			parentGO.name = "Slope Triggers";
			parentGO.transform.position = Vector3.zero;
		}
		else{
			parentGO = GameObject.Find("Slope Triggers");
		}

		for(int i=0; i< transform.childCount; i++) {
			GameObject currentGO = transform.GetChild(i).gameObject;

			// Names are matched by containment, so "Stairs Down" and "Stairs Up" count as slopes
			// here too.
			if(currentGO.name.Contains("Down")){

				int slopeCount = 1;

				List<GameObject> refferenceGameObject = new List<GameObject>();
				refferenceGameObject.Add(currentGO);

				// Counts the unbroken run of matching pieces that starts here.
				for(int j=i+1; j< transform.childCount; j++) {
					if(transform.GetChild(j).gameObject.name.Contains("Down")){
						slopeCount++;
						refferenceGameObject.Add(transform.GetChild(j).gameObject);
					}
					else{
						break;
					}
				}

				GameObject triggerGO = new GameObject();
				triggerGO.name = "Down Trigger";
				triggerGO.AddComponent<EdgeCollider2D>();
				triggerGO.GetComponent<EdgeCollider2D>().isTrigger = true;
				triggerGO.AddComponent<RotatePlayerOnSlope>();
				triggerGO.GetComponent<RotatePlayerOnSlope>().type = RotatePlayerOnSlope.SlopeType.DOWN;
				triggerGO.AddComponent<SetEdgeColliderValues>();
				triggerGO.GetComponent<SetEdgeColliderValues>().numberOfSlopes = slopeCount;
				// The middle piece of the run is the reference: for 3 pieces index 1; for an even
				// count both middle ones, e.g. indices 1 and 2 for 4.
				if(slopeCount%2 == 0){

					GameObject refStart = refferenceGameObject[(refferenceGameObject.Count/2)-1];
					triggerGO.GetComponent<SetEdgeColliderValues>().refferenceGameObjects.Add(refStart);

					GameObject refEnd = refferenceGameObject[refferenceGameObject.Count/2];
					triggerGO.GetComponent<SetEdgeColliderValues>().refferenceGameObjects.Add(refEnd);
				}
				else{
					GameObject refStart = refferenceGameObject[refferenceGameObject.Count/2];
					triggerGO.GetComponent<SetEdgeColliderValues>().refferenceGameObjects.Add(refStart);
				}

				triggerGO.transform.SetParent(parentGO.transform);
				triggerGO.GetComponent<SetEdgeColliderValues>().SetValuesNow();

				// A trigger is built at every piece of a run but destroyed when the previous piece
				// also matches, so only the run's first piece keeps one.
				if(i > 0){
					if(transform.GetChild(i-1).gameObject.name.Contains("Down")){
						DestroyImmediate(triggerGO);
					}
				}
			}

			if(currentGO.name.Contains("Up")){

				int slopeCount = 1;

				List<GameObject> refferenceGameObject = new List<GameObject>();
				refferenceGameObject.Add(currentGO);

				for(int j=i+1; j< transform.childCount; j++) {
					if(transform.GetChild(j).gameObject.name.Contains("Up")){
						slopeCount++;
						refferenceGameObject.Add(transform.GetChild(j).gameObject);
					}
					else{
						break;
					}
				}

				GameObject triggerGO = new GameObject();
				triggerGO.name = "Up Trigger";
				triggerGO.AddComponent<EdgeCollider2D>();
				triggerGO.GetComponent<EdgeCollider2D>().isTrigger = true;
				triggerGO.AddComponent<RotatePlayerOnSlope>();
				triggerGO.GetComponent<RotatePlayerOnSlope>().type = RotatePlayerOnSlope.SlopeType.UP;
				triggerGO.AddComponent<SetEdgeColliderValues>();
				triggerGO.GetComponent<SetEdgeColliderValues>().numberOfSlopes = slopeCount;
				if(slopeCount%2 == 0){

					GameObject refStart = refferenceGameObject[(refferenceGameObject.Count/2)-1];
					triggerGO.GetComponent<SetEdgeColliderValues>().refferenceGameObjects.Add(refStart);

					GameObject refEnd = refferenceGameObject[refferenceGameObject.Count/2];
					triggerGO.GetComponent<SetEdgeColliderValues>().refferenceGameObjects.Add(refEnd);
				}
				else{
					GameObject refStart = refferenceGameObject[refferenceGameObject.Count/2];
					triggerGO.GetComponent<SetEdgeColliderValues>().refferenceGameObjects.Add(refStart);
				}

				// Up triggers are mirrored on x before parenting and before their values are set.
				triggerGO.transform.localScale = new Vector3(-1f, 1f, 1f);

				triggerGO.transform.SetParent(parentGO.transform);
				triggerGO.GetComponent<SetEdgeColliderValues>().SetValuesNow();

				if(i > 0){
					if(transform.GetChild(i-1).gameObject.name.Contains("Up")){
						DestroyImmediate(triggerGO);
					}
				}
			}
		}
	}
}
