using UnityEngine;

public class SkaterScript : MonoBehaviour {

	public GameObject startMarker, tapToStartText;

	void Start()
    {
        float x = Camera.main.orthographicSize * 2.0f;
        float y = Screen.width;
        float y2 = Screen.height;

        float x2 = (y / y2) *x;
        float x3 = x2 * -0.25f;


        transform.localPosition = new Vector3(x3,transform.localPosition.y,0);
        startMarker.transform.localPosition = new Vector3(x3-2, startMarker.transform.localPosition.y, 0) ;
        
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
