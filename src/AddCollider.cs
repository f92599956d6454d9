/*
 * Gives a floor piece a new edge collider whose two points are picked by matching the piece's
 * exact name against seven names, then removes itself from the piece. The two stair names also
 * make the collider a trigger and add an ObstacleScript if none is present; any other name leaves
 * the new collider with its default points.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddCollider : MonoBehaviour {

	/// <summary>
	/// Reused scratch list; each branch clears it before adding its two points, so no points carry
	/// over from an earlier call.
	/// </summary>
	List<Vector2> newPoints = new List<Vector2>();

	public void CreateCollidersNow(){

		// The points go to the collider added here, even when the piece already had one.
		EdgeCollider2D edge = gameObject.AddComponent<EdgeCollider2D>();

		if(gameObject.name == "Start Floor"){
			
			newPoints.Clear();
			newPoints.Add(new Vector2(-1.2f, 2.675f));
			newPoints.Add(new Vector2(1.4f, 2.675f));

			edge.points = newPoints.ToArray();
		}

		if(gameObject.name == "Middle Floor"){
			
			newPoints.Clear();
			newPoints.Add(new Vector2(-1.41f, 2.675f));
			newPoints.Add(new Vector2(1.41f, 2.675f));

			edge.points = newPoints.ToArray();
		}

		if(gameObject.name == "End Floor"){
			
			newPoints.Clear();
			newPoints.Add(new Vector2(-1.4f, 2.675f));
			newPoints.Add(new Vector2(1.2f, 2.675f));

			edge.points = newPoints.ToArray();
		}

		if(gameObject.name == "Slope Down"){

			newPoints.Clear();
			newPoints.Add(new Vector2(-0.965f, 2.675f));
			newPoints.Add(new Vector2(0.965f, 1.685f));

			edge.points = newPoints.ToArray();
		}

		if(gameObject.name == "Slope Up"){

			newPoints.Clear();
			// Same two points as Slope Down, in reverse order.
			newPoints.Add(new Vector2(0.965f, 1.685f));
			newPoints.Add(new Vector2(-0.965f, 2.675f));

			edge.points = newPoints.ToArray();
		}

		if(gameObject.name == "Stairs Down"){

			newPoints.Clear();
			newPoints.Add(new Vector2(-0.965f, 2.675f));
			newPoints.Add(new Vector2(0.965f, 1.685f));

			edge.points = newPoints.ToArray();

			edge.isTrigger = true;

			// The check keeps a second ObstacleScript from being added when colliders are built
			// again.
			if(gameObject.GetComponent<ObstacleScript>() == null){
				gameObject.AddComponent<ObstacleScript>();
			}
		}

		if(gameObject.name == "Stairs Up"){

			newPoints.Clear();
			newPoints.Add(new Vector2(0.965f, 1.685f));
			newPoints.Add(new Vector2(-0.965f, 2.675f));

			edge.points = newPoints.ToArray();

			edge.isTrigger = true;

			if(gameObject.GetComponent<ObstacleScript>() == null){
				gameObject.AddComponent<ObstacleScript>();
			}
		}

		RemoveMe();
	}

	void RemoveMe(){
		DestroyImmediate(GetComponent<AddCollider>());
	}
}
