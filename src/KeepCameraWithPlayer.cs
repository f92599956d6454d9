using UnityEngine;

public class KeepCameraWithPlayer : MonoBehaviour {
    private GameObject player;

    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Following stops once the player is dead, so the camera holds still where death happened.
        if (!Movement.isDead)
        {
            Vector3 plPos = player.transform.position;
            // The player is kept left and below the centre so more of the road ahead can be seen.
            transform.position = new Vector3(plPos.x + 5.33f, plPos.y + 1.75f, -10);
        }
    }
}
