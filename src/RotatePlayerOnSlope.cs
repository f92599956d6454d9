/*
 * Tilts the Player-tagged object while it passes through this slope's trigger edge collider, and
 * levels it again when it leaves.
 */
using UnityEngine;

public class RotatePlayerOnSlope: MonoBehaviour {


	/*
	 * If rigidbody2D type is dynamic,
	 * a player controlled from this group
	 * will rotate according to the slopes
	 * rotation
	 */
	
	public enum SlopeType {DOWN, UP};
	
	public SlopeType type = SlopeType.DOWN;

	GameObject player;
	EdgeCollider2D col;

	// Use this for initialization
	void Start ()
	{
		col = GetComponent<EdgeCollider2D> ();
		col.isTrigger = true;
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			if (type == SlopeType.DOWN) {
				// 332.8 equals 360 minus 27.2, so down slopes tilt by the same angle in the
				// opposite direction.
				RotateNow (332.8f);
			} else if (type == SlopeType.UP) {
				RotateNow (27.2f);
			}
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player") {
			RotateNow (0f);
			DisableColliders ();
			// Keeps the trigger off for 0.25 seconds after an exit, so no enter or exit fires in
			// that window.
			Invoke ("EnableColliders", 0.25f);
		}
	}

	void RotateNow (float angle)
	{
		// Tween time is the inverse of horizontal speed, capped at 0.3: velocity.x 5 gives 0.2 s,
		// and 2 gives 0.5, which is clamped to 0.3.
		float time = 1 / player.GetComponent<Rigidbody2D> ().velocity.x;
		if (time > 0.3f)
			time = 0.3f;
		GUITween.RotateTo (player, GUITween.Hash ("x", 0f, "y", 0f, "z", angle, "time", time, "islocal", true, "easetype", GUITween.EaseType.linear));
	}

	void DisableColliders ()
	{
		col.enabled = false;
	}

	void EnableColliders ()
	{
		col.enabled = true;
	}
	
}
