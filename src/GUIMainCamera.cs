using UnityEngine;
public class GUIMainCamera : MonoBehaviour {
void Start() {
}
void Update() {
}
/// <summary>
/// Acts on the button just pressed, so it must be called from a UI click where that button carries
/// GUIEffects.
/// </summary>
public void ButtonDismissExample()
{
//this is an example of how to dismiss an object from GUIEffects.cs, very useful for instance to hide a screen with a window and close button
UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<GUIEffects>().DismissObjects();
}
public void ReplayScene()
{
    // Reloads by name, which restarts the level from scratch.
    UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
}
}
