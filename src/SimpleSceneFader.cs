using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Every screen change goes through here. A fader that survives the load darkens the screen, loads
/// the scene, brightens it again and removes itself. It runs in unscaled time, because scenes are
/// also changed from the paused game.
/// </summary>
public class SimpleSceneFader : MonoBehaviour
{
    string sceneName;
    float fadeTime = 0.5f;
    float darkness;
    bool loaded;
    Image cover;

    public static void ChangeSceneWithFade(string sceneName)
    {
        GameObject go = new GameObject("Scene Fader", typeof(RectTransform));
        DontDestroyOnLoad(go);
        go.AddComponent<SimpleSceneFader>().sceneName = sceneName;
    }

    void Start()
    {
        cover = gameObject.AddComponent<Image>();
        cover.color = new Color(0f, 0f, 0f, 0f);
    }

    void Update()
    {
        if (!loaded)
        {
            darkness += Time.unscaledDeltaTime / fadeTime;
            if (darkness >= 1f)
            {
                darkness = 1f;
                loaded = true;
                SceneManager.LoadScene(sceneName);
            }
        }
        else
        {
            darkness -= Time.unscaledDeltaTime / fadeTime;
            if (darkness <= 0f)
            {
                darkness = 0f;
                Destroy(gameObject);
            }
        }
        cover.color = new Color(0f, 0f, 0f, darkness);
    }
}
