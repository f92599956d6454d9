/*
 * Reports a checkpoint to the main camera's MainCamPlayScreen when a Player-tagged object enters
 * this trigger.
 */
using UnityEngine;

public class CheckPointScript : MonoBehaviour {
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Camera.main.GetComponent<MainCamPlayScreen>().CheckPointReached();
        }
    }
}
