/*
 * Makes a collectible star. At start it spawns a hidden particle child and makes its collider a
 * trigger. Player contact shows the particles, hides and disables the star and notifies the play
 * screen. A checkpoint reset restores the star with fresh particles.
 */
using UnityEngine;

public class StarScript : MonoBehaviour {

    public GameObject starCollectedparticle;
    MainCamPlayScreen mcps;

    void Start()
    {
        AddStarParticles();
        mcps = Camera.main.GetComponent<MainCamPlayScreen>();
        GetComponent<BoxCollider2D>().isTrigger = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Relies on the particle object being child 0, which holds when the star has no other
            // children.
            transform.GetChild(0).gameObject.SetActive(true);
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<BoxCollider2D>().enabled = false;
            mcps.StarWasCollected();
        }

    }

    void AddStarParticles()
    {
        GameObject t = Instantiate(starCollectedparticle, transform.position, Quaternion.identity);
        t.SetActive(false);
        t.transform.SetParent(transform);
    }

    public void EnableMeForCheckPoint()
    {
        // Destroy takes effect at frame end, after which the new particle object becomes child 0.
        Destroy(transform.GetChild(0).gameObject);
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<BoxCollider2D>().enabled = true;
        AddStarParticles();
    }
}
