/*
 * Shrinks or grows a UI element to suit the camera's aspect and moves its anchored position to
 * half its scaled size. It then hands the element to a spring slide-in effect and removes itself,
 * so the adjustment happens once at start.
 */
using UnityEngine;

public class RepositionCharacter : MonoBehaviour {

    public RectTransform rectTransfrom;
    float refRatio = 0.8f;

    void Start()
    {
        rectTransfrom = GetComponent<RectTransform>();
        float width = rectTransfrom.rect.width;
        float height = rectTransfrom.rect.height;

        ChangeRatio();

        // Rect size ignores localScale, so the new scale is multiplied in here: a 400×600 rect at
        // scale 0.5 lands at (100, 150).
        float posX = (width * rectTransfrom.localScale.x) / 2;
        float posY = (height * rectTransfrom.localScale.y) / 2;

        Vector2 growTo = new Vector2(posX, posY);

        rectTransfrom.anchoredPosition = growTo;

        ApplyAnimationAndDestroyThisScript();
    }

    void ChangeRatio()
    {
        float c_ratio = Camera.main.aspect;

        // The scale is 0.8 divided by the aspect, so an aspect of 1.6 gives a uniform scale of
        // 0.5.
        float yourRequiredScale = refRatio / c_ratio;

        rectTransfrom.localScale = new Vector3(yourRequiredScale, yourRequiredScale, yourRequiredScale);
    }

    void ApplyAnimationAndDestroyThisScript()
    {
        GUIEffects effects = gameObject.AddComponent<GUIEffects>();
        effects.isCommonParams = true;
        effects.commonEaseType = GUITween.EaseType.spring;
        effects.isMoveFromLeft = true;

        Destroy(GetComponent<RepositionCharacter>());
    }
}
