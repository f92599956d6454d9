/*
 * Removes itself from its GameObject at start; its trigger handler is empty.
 */
using UnityEngine;

public class ObstacleDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Destroy(GetComponent<ObstacleDetector>());
	}

    void OnTriggerEnter2D(Collider2D collider)
    {

    }

}
