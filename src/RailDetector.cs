/*
 * Hands its shine object to the Player's Movement at start, and plays the rail sound when a
 * collider tagged Rail enters its trigger.
 */
using UnityEngine;

public class RailDetector : MonoBehaviour
{
    Movement script;
    public GameObject m_shine;
    // Use this for initialization
    void Start()
    {
        script = GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>();
        script.shine = m_shine;
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "Rail")
        {
            SoundManager.EnteredRailingSound();
        }
    }

}
