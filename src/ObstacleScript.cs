using UnityEngine;

public class ObstacleScript : MonoBehaviour {

	/*
	 * This script is a super class for all the obstacles
	 * it sets the gameObject tag to obstacle
	 * it sets the objects boxcollider2d trigger to true
	 * and is tagged appropriately.
	 * 
	 */
	
	void Start()
	{
		gameObject.tag = "Obstacle";
		if(GetComponent<EdgeCollider2D>()!=null)
		{
			GetComponent<EdgeCollider2D>().isTrigger = true;
		}
		if(GetComponent<BoxCollider2D>()!=null)
		{
			GetComponent<BoxCollider2D>().isTrigger = true;
		}
		// These obstacles get a polygon outline instead of a box. Destroy is deferred, so both
		// colliders exist until the frame ends.
		if(gameObject.name.Contains("Electric") || gameObject.name.Contains("Tree") || gameObject.name.Contains("Traffic"))
		{
			if(GetComponent<BoxCollider2D>()!=null)
			{
				Destroy(GetComponent<BoxCollider2D>());
			}
			
			gameObject.AddComponent<PolygonCollider2D>();
			GetComponent<PolygonCollider2D>().isTrigger = true;
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// Only a non-trigger player collider kills, so trigger sensors on the player pass through.
		if(other.gameObject.tag == "Player" && !other.isTrigger)
		{
			other.gameObject.GetComponent<Movement>().MakeDead();
		}
	}
	
}
