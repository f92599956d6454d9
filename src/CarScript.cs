/*
 * Moves a car left toward the player. Start swaps any box collider for a trigger polygon collider,
 * makes sure an ObstacleScript is attached and records the spawn point. Update moves the car once
 * the player is close, and RebornCar puts it back at the recorded point.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {

    private Transform player;
    private Vector3 startPosition;
    private float carSpeed = 0.025f;

    // Use this for initialization
    void Start () {
        transform.localScale = new Vector3(1, 1, 1);
        player = GameObject.FindGameObjectWithTag("Player").transform;

        if (GetComponent<BoxCollider2D>() != null)
        {
            Destroy(GetComponent<BoxCollider2D>());
        }

        if (GetComponent<PolygonCollider2D>() == null)
        {
            gameObject.AddComponent<PolygonCollider2D>();
        }

        GetComponent<PolygonCollider2D>().isTrigger = true;

        if (GetComponent<ObstacleScript>() == null)
        {
            gameObject.AddComponent<ObstacleScript>();
        }

        startPosition = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        // The difference also stays at or below 20 after the player has passed, so the car keeps
        // driving. The step is 0.025 units per frame, not per second, so at 60 frames it covers
        // 1.5 units per second.
        if (transform.position.x - player.position.x <= 20f)
        {
            transform.position = new Vector3(transform.position.x - carSpeed, transform.position.y, transform.position.z);
        }
	}

    public void RebornCar()
    {
        // The position comes from Start, so RebornCar must not run before Start has recorded it.
        transform.position = startPosition;
    }
}
