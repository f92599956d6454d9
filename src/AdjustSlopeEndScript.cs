/*
 * Lowers both points of the piece's edge collider by adjustMentValue, then makes 25 more point
 * adjustments, chosen by whether the name contains "Up" (checked first) or "Down".
 */
using UnityEngine;

public class AdjustSlopeEndScript : MonoBehaviour {

	public float adjustMentValue = 0.13f;
	public bool destroyAfterComplete = true;

	/// <summary>
	/// Start removes the component, so AdjustNow must be called before the first Start runs.
	/// </summary>
	void Start(){
		DestroyImmediate(GetComponent<AdjustSlopeEndScript>());
	}

	public void AdjustNow(){
		Vector2[] adjustedPoints = GetComponent<EdgeCollider2D>().points;

		adjustedPoints[0].y -= adjustMentValue;
		adjustedPoints[1].y -= adjustMentValue;

		GetComponent<EdgeCollider2D>().points = adjustedPoints;

		if(gameObject.name.Contains("Up")){
			for(int i=0; i < 25; i++){
				GetComponent<EdgeAdjusterScript>().SecondPointMinus();
			}
		}
		else if(gameObject.name.Contains("Down")){
			for(int i=0; i < 25; i++){
				GetComponent<EdgeAdjusterScript>().FirstPointMinus();
			}
		}
		else{
			Debug.Log("niether up nor down slope.");
		}

		if(destroyAfterComplete){
			DestroyImmediate(GetComponent<AdjustSlopeEndScript>());	
		}
	}
}
