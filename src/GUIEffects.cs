using UnityEngine;

/// <summary>
/// Ready-made effects for a UI object, played through GUITween when it starts: a slide in from the
/// left and a pop from a smaller scale. ApplyRandomEffects plays one of them at random instead, and
/// DismissObjects shrinks the object away and deactivates it.
/// </summary>
public class GUIEffects : MonoBehaviour
{
    /// <summary>When set, commonEaseType is the ease of every effect.</summary>
    public bool isCommonParams;
    public GUITween.EaseType commonEaseType = GUITween.EaseType.spring;

    public bool isMoveFromLeft;

    public bool isPopUp;
    /// <summary>The scale factor the pop starts from; 0 pops from nothing.</summary>
    public float popUpStartValue;
    /// <summary>Effect legs per second.</summary>
    public float scaleEffectSpeed = 2f;
    public GUITween.LoopType scaleLoopType = GUITween.LoopType.none;
    public GUITween.EaseType scaleEaseType = GUITween.EaseType.spring;

    float moveTime = 0.5f;
    bool played;

    void Start()
    {
        if (!played)
        {
            PlayEffects();
        }
    }

    public void ApplyRandomEffects()
    {
        if (Random.Range(0, 2) == 0)
        {
            isMoveFromLeft = true;
        }
        else
        {
            isPopUp = true;
        }
        PlayEffects();
    }

    void PlayEffects()
    {
        played = true;

        if (isMoveFromLeft)
        {
            // Starts one screen width to the left of where the object stands.
            GUITween.MoveFrom(gameObject, GUITween.Hash("x", transform.localPosition.x - Screen.width, "time", moveTime,
                "islocal", true, "easetype", isCommonParams ? commonEaseType : GUITween.EaseType.spring));
        }

        if (isPopUp)
        {
            GUITween.ScaleFrom(gameObject, GUITween.Hash("scale", transform.localScale * popUpStartValue, "time", 1f / scaleEffectSpeed,
                "islocal", true, "looptype", scaleLoopType, "easetype", isCommonParams ? commonEaseType : scaleEaseType));
        }
    }

    public void DismissObjects()
    {
        GUITween.ScaleTo(gameObject, GUITween.Hash("scale", Vector3.zero, "time", moveTime, "islocal", true,
            "easetype", GUITween.EaseType.easeInBack, "oncomplete", "Dismissed"));
    }

    void Dismissed()
    {
        gameObject.SetActive(false);
    }
}
