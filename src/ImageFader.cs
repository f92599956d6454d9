/*
 * Fades a white-tinted sprite's alpha in or out by a fixed amount on every physics step. A fade in
 * ends by removing this component; a fade out ends by destroying the whole object.
 */
using UnityEngine;

public class ImageFader : MonoBehaviour
{
    private SpriteRenderer sr;
    private float tempAlpha;
    private float alphaAddition;
    private float timeToAnimate = 0.5f;
    public bool isFadeIn = true;

    // Use this for initialization
    void Start ()
    {
        sr = GetComponent<SpriteRenderer>();

        if (isFadeIn)
        {
            tempAlpha = 0.0f;
        }
        else
        {
            tempAlpha = 1;
        }

        // The 50 stands for fixed steps per second, so with a 0.02 s step the fade lasts
        // timeToAnimate seconds: 1 / (50 * 0.5) = 0.04 per step, over 25 steps.
        alphaAddition = 1 / (50 * timeToAnimate);
    }

    private void FixedUpdate()
    {
        // The color is applied before this step's change, so it always lags by one step. That is
        // why a finished fade in sets alpha 1 itself.
        sr.color = new Color(1, 1, 1, tempAlpha);

        if (isFadeIn)
        {
            tempAlpha += alphaAddition;

            if (tempAlpha >= 1f)
            {
                // Fading in removes only the fader, at full opacity, while fading out destroys the
                // whole object.
                sr.color = new Color(1, 1, 1, 1);
                Destroy(GetComponent<ImageFader>());
            }
        }
        else
        {
            tempAlpha -= alphaAddition;

            if (tempAlpha <= 0)
            {
                Destroy(gameObject);
            }
        }
    }
}
