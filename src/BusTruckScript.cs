using UnityEngine;

/// <summary>
/// Sets up colliders by object name. A bus or truck gets one solid box tagged Ground, so the player
/// can stand on it. A car gets CarScript instead, and this script removes itself.
/// </summary>
public class BusTruckScript : MonoBehaviour {

	void Start () {
		if(gameObject.name.Contains("Bus")){
			BusColliders();
		}
		else if(gameObject.name.Contains("Truck")){
			TruckColliders();
		}
		else if(gameObject.name.Contains("Car")){
			gameObject.AddComponent<CarScript>();
			Destroy(GetComponent<BusTruckScript>());
			return;
		}
	}

	public void BusColliders(){
		RemoveColliders();

		gameObject.tag = "Ground";
		BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
		box.isTrigger = false;
		box.offset = new Vector2(0.5f, 0f);
		box.size = new Vector2(6f, 3.25f);
	}

	public void TruckColliders(){
		RemoveColliders();

		gameObject.tag = "Ground";
		BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
		box.isTrigger = false;
		box.offset = new Vector2(-0.4f, 0f);
		box.size = new Vector2(6f, 3.4f);
	}

	/// <summary>
	/// Destroy happens at the end of the frame, so the old colliders still exist next to the new
	/// box until then; the settings go to the box that was just added.
	/// </summary>
	void RemoveColliders(){
		if(GetComponent<BoxCollider2D>() != null){
			Destroy(GetComponent<BoxCollider2D>());
		}
		if(GetComponent<EdgeCollider2D>() != null){
			Destroy(GetComponent<EdgeCollider2D>());
		}
	}

}
