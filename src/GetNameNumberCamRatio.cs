/*
 * On Awake, attaches KeepCameraWithPlayer, reads the level family and number from the active
 * scene's name, and enlarges the orthographic view on narrower screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetNameNumberCamRatio : MonoBehaviour {

    [HideInInspector] public string levellName;
    [HideInInspector] public int levelNumber;

    private void Awake()
    {
        gameObject.AddComponent<KeepCameraWithPlayer>();

        GetNameAndNumberNow();
        ResizeCameraAccordingToScreenRatio();
    }

    private void GetNameAndNumberNow()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        string levelStr = null;

        if (sceneName.StartsWith("City"))
        {
            levellName = "City";
            // The number is whatever follows the first 11 characters for City, or the first 13 for
            // Forest and Desert, and it must parse as an integer. A name with none of the three
            // prefixes leaves levelStr null, and Int32.Parse then throws.
            levelStr = sceneName.Remove(0, 11);
        }
        else if (sceneName.StartsWith("Forest"))
        {
            levellName = "Forest";
            levelStr = sceneName.Remove(0, 13);
        }
        else if (sceneName.StartsWith("Desert"))
        {
            levellName = "Desert";
            levelStr = sceneName.Remove(0, 13);
        }

        levelNumber = System.Int32.Parse(levelStr);
    }

    private void ResizeCameraAccordingToScreenRatio()
    {
        float width = Screen.width;
        float height = Screen.height;

        float screenRatio = width / height;

        // A 4:3 screen gives 1.33 and gets size 6.5. A 16:9 screen gives 1.78 and keeps the
        // camera's existing size.
        if (screenRatio < 1.45f)
        {
            Camera.main.orthographicSize = 6.5f;
        }



    }

}
