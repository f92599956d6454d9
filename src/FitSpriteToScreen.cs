/*
 * Once, at Start, stretches the sprite to fill the main orthographic camera's view, then removes
 * this component.
 */
using UnityEngine;

public class FitSpriteToScreen : MonoBehaviour {

    // Use this for initialization
    void Start () {
        ResizeSpriteToScreen();
	}
	
    void ResizeSpriteToScreen()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();

        transform.localScale = new Vector3(1, 1, 1);

        float width = sr.sprite.bounds.size.x;
        float height = sr.sprite.bounds.size.y;

        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        // The view height is twice orthographicSize, and the width follows the screen aspect. Size
        // 5 on 1920x1080 gives 10 by about 17.78, so a 10 by 5 sprite gets a scale of 1.78 by 2.
        transform.localScale = new Vector3(worldScreenWidth /width, worldScreenHeight / height, 1);

        Destroy(GetComponent<FitSpriteToScreen>());
    }
}
