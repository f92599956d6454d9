/*
 * Places the skater a quarter of the visible world width left of centre, with its start marker two
 * units further left. The run starts on the first touch or mouse release, while the shared
 * Movement flags show it neither started nor dead.
 */
using UnityEngine;

public class SkaterScript : MonoBehaviour {

	public GameObject startMarker, tapToStartText;

	void Start()
    {
        float worldScreenHeight = Camera.main.orthographicSize * 2.0f;
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;

        // With orthographic size 5 at 1920×1080, the world is 10 high and about 17.8 wide, so
        // start x is about −4.4.
        float worldScreenWidth = (screenWidth / screenHeight) *worldScreenHeight;
        float startX = worldScreenWidth * -0.25f;


        transform.localPosition = new Vector3(startX,transform.localPosition.y,0);
        startMarker.transform.localPosition = new Vector3(startX-2, startMarker.transform.localPosition.y, 0) ;
        
    }
	
	void Update ()
    {
        
        if (!Movement.isStarted && !Movement.isDead)
        {

            if (Input.touchCount > 0)
            {
                StartGame();
            }
            if (Input.GetMouseButtonUp(0))
            {
                StartGame();
            }
        }

        
    }

    void StartGame()
    {
        Movement.isStarted = true;
        tapToStartText.SetActive(false);
    }
}
