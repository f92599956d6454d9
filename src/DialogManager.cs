/*
 * Runs one persistent dialog box. The static CreateDialogBox finds the object tagged DialogBox and
 * shows a title and description with a scale-in tween. The close and OK buttons scale the box out
 * and fire static events. Callers subscribe to OnDialogButtonPressed or OnDialogCanceled before
 * opening a dialog. framesPassed lets DeleteDoubleThings keep the older copy when a scene load
 * brings another one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour
{
    #region Delegate - Event
    public delegate void DialogButtonAction();
    public static event DialogButtonAction OnDialogButtonPressed;

    public delegate void DialogCancelAction();
    public static event DialogCancelAction OnDialogCanceled;

    #endregion

    private Text titleText, descriptionText;
    private GameObject box;

    [HideInInspector] public int framesPassed;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);

        // The layout is fixed. Child 0 is the box; its children 0 and 1 hold the title and
        // description text, and its child 2 is the OK button resized by OKClicked and OKReleased.
        titleText = gameObject.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
        descriptionText = gameObject.transform.GetChild(0).GetChild(1).gameObject.GetComponent<Text>();
        box = gameObject.transform.GetChild(0).gameObject;
    }

    private void Update()
    {
        framesPassed++;
    }

    public static void CreateDialogBox(string title, string description)
    {
        // If no object carries the DialogBox tag, the lookup returns null and the call fails
        // before anything is shown.
        GameObject.FindGameObjectWithTag("DialogBox").GetComponent<DialogManager>().CreateDialogBoxNow(title, description);
    }

    public void CreateDialogBoxNow(string title, string description)
    {
        box.transform.localScale = new Vector3(0, 0, 0);
        // The box restarts from zero scale each time, so the spring tween always grows it to 0.4
        // over 0.5 seconds.
        GUITween.ScaleTo(box, GUITween.Hash("scale", new Vector3(0.4f, 0.4f, 0.4f), "time", 0.5f, "islocal", true, "easetype", GUITween.EaseType.spring));
        titleText.text = title;
        descriptionText.text = description;

        SoundManager.PlayDialogBoxSound();
    }

    public void CloseButton()
    {

        GUITween.ScaleTo(box, GUITween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", GUITween.EaseType.easeInBack, "oncomplete", "ScaledToZero", "oncompletetarget", gameObject));
        SoundManager.PlayButtonClickSound();

        //Red button pressed
        if (OnDialogCanceled != null)
        {
            OnDialogCanceled();
        }

        // Both handlers are cleared after either button, so each subscription applies to a
        // single dialog only.
        OnDialogCanceled = null;           
        OnDialogButtonPressed = null;
    }

    public void OKClicked()
    {
        GameObject gObj = gameObject.transform.GetChild(0).GetChild(2).gameObject;
        Vector3 vec = gObj.transform.localScale;
        // OKReleased doubles the scale back, so a press followed by a release restores the size,
        // for example 1 to 0.5 and back to 1. A release without a press leaves the button twice as
        // large.
        gObj.transform.localScale = vec/2;
        SoundManager.PlayButtonClickSound();
    }

    public void OKReleased()
    {
        GameObject gObj = gameObject.transform.GetChild(0).GetChild(2).gameObject;
        Vector3 vec = gObj.transform.localScale;
        gObj.transform.localScale = vec*2;

        GUITween.ScaleTo(box, GUITween.Hash("scale", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true, "easetype", GUITween.EaseType.easeInBack, "oncomplete", "ScaledToZero", "oncompletetarget", gameObject));

        //blue button pressed
        if (OnDialogButtonPressed != null)
        {
            OnDialogButtonPressed();
        }

        // Clearing both events before calling CloseButton stops its OnDialogCanceled call from
        // running cancel handlers after an OK.
        OnDialogButtonPressed = null;
        OnDialogCanceled = null;

        // CloseButton starts the same scale-out tween again and plays the click sound that this
        // method did not play.
        CloseButton();
    }

    //Called from GUITween with send message
    public void ScaledToZero()
    {
        // The tween's oncomplete parameter calls this method by the string "ScaledToZero", so
        // renaming it breaks the callback. Setting the scale here pins it to exactly zero.
        box.transform.localScale = new Vector3(0, 0, 0);
    }
}
