/*
 * Runs one level's play screen in Unity. It finds the HUD and level objects by name and child
 * index, maps the player's x position onto a progress bar, and keeps the run's score. Per-run
 * counters (stars, trophies, lives) and lasting progress are stored in PlayerPrefs. Start must run
 * first: it fills every reference the other methods use, clears the per-run keys and takes the
 * first respawn snapshot. Collectible and trick callbacks add score, while LevelComplete and
 * LevelFailed open the end panels, save best scores, grant heart rewards, unlock levels and show
 * ads. Checkpoint snapshots let a paid save-me respawn roll stars, trophies and score back to
 * their values when the last checkpoint was reached.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

using UnityEngine.Analytics;


/// <summary>
/// Expects an AudioSource and a GetNameNumberCamRatio component on the same GameObject, both
/// fetched with GetComponent. The scene also needs objects named "GamePlay GUI", "Environment",
/// "Starting Segment" and "Start_Marker", plus one object tagged Player.
/// </summary>
public class MainCamPlayScreen : MonoBehaviour
{

    /// <summary>
    /// Found by tag in Start. RepositionFaceMarker reads it every frame, and PlayerThingsOnWin
    /// reads it at the end of the level.
    /// </summary>
    private Transform player;                                           //player transform to compute % 
    public GameObject faceMarker;                                       //player picture on GUI which moves with player
    public GameObject firstRedMark;                                     //first check point image red mark
    public GameObject secondRedMark;                                    //second check point image red mark
    public GameObject firstCheckPoint;                                  //first checkpoint in scene
    public GameObject secondCheckPoint;                                 //second check point in scene
    public GameObject startMarker;                                      //start marker in engine
    public GameObject endMarker;                                        //end marker in game
    public GameObject pausePanel;
    public GameObject[] buttonsToDisableOnPause;
    public GameObject completePanel;
    public GameObject failPanel;
    public GameObject[] disableOnComplete;
    public Text scoreText;
    public Text  curStarsText,curTrophiesText,curLivesText;
    /// <summary>
    /// World-space x distance from the start marker to the end marker, set once in Start. Each
    /// progress-bar position divides by it.
    /// </summary>
    private float lengthOfStage;
    /// <summary>
    /// Static fields keep their value across scene loads, so Start sets this back to false for
    /// every new run.
    /// </summary>
    public static bool isPaused = false;
    [HideInInspector]
    public int currentScore = 0;

    public string levelName;
    public int levelNumber;
    /// <summary>
    /// Appended to every analytics event name, after the level name and number.
    /// </summary>
    private static string platform = "Android";
    /// <summary>
    /// Counts CheckPointReached calls after Start. 0 respawns at the start marker, 1 at the first
    /// checkpoint, and 2 or more at the second.
    /// </summary>
    private int checkPointsCompleted = 0;
    /// <summary>
    /// This field and the two below are the snapshot taken by CheckPointReached, which every
    /// respawn restores.
    /// </summary>
    private int starsOnCheckPoint = 0;
    private int trophyOnCheckPoint = 0;
    private int scoreOnCheckPoint = 0;

    private string IOS_LINK = "http://itunes.apple.com/app/id0000000000";
    private string ANDROID_LINK = "https://play.google.com/store/apps/details?id=com.example.skaterapp";

    public GameObject ollieText;
    public GameObject shoveitText;
    public GameObject kickflipText;
    public GameObject slideText;

    public Sprite winImage;

    /// <summary>
    /// LevelFailed shows this value and then doubles it, so between failures it holds twice the
    /// price on display. Charges and affordability checks therefore use saveMePrice / 2.
    /// </summary>
    private int saveMePrice = 1;
    /// <summary>
    /// Recomputed by CheckAndEnableSkipLevelButton; levels 25 to 30 use a fixed table instead of
    /// the 5-per-level step.
    /// </summary>
    private int skipLevelPrice = 25; // for level 1 , it increases by 5 per level...
    /// <summary>
    /// Set once the HUD has been shifted for a banner, so repeated calls to
    /// CheckForBannerAndRepositionPanels move it only once.
    /// </summary>
    private bool isWentDown = false;


    /// <summary>
    /// Call order matters here: references first, then markers, then PlayerPrefs reset and
    /// snapshot, then ads and HUD layout, with level-dependent work deferred through Invoke.
    /// </summary>
    void Start()
    {
        // Must come first, because every later step reads the fields it assigns, such as the
        // markers, panels and texts.
        GetEditorGameObjects();

        isPaused = false;
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Positive only when the end marker lies to the right of the start marker; the progress
        // mapping assumes this.
        lengthOfStage = endMarker.transform.position.x - startMarker.transform.position.x;
        RepositionRedMarks();

        GetHeartAndStars();

        // Level name and number arrive from GetNameNumberCamRatio after 0.5 s. The start event at
        // 1 s, and the skip-price check at 3 s, run after them and so see the real level.
        Invoke("NameAndNumber",0.5f);
        Invoke("TrackLevelStartedEvent", 1f);

        //set current level score variables
        PlayerPrefs.DeleteKey("CurrentAllTrophies");
        // Deleting the per-run keys makes every later GetInt fall back to its default. A new run
        // therefore starts with 0 stars, 0 trophies, 3 lives and no badge flags.
        PlayerPrefs.DeleteKey("CurrentNoSlam");
        PlayerPrefs.DeleteKey("CurrentAllStars");
        PlayerPrefs.DeleteKey("CurrentStars");
        PlayerPrefs.DeleteKey("CurrentTrophies");
        PlayerPrefs.DeleteKey("CurrentLives");
        ChangeLifeTrophyStar();
        // Called once at start to take the first snapshot of stars, trophies and score for
        // respawning. It raises checkPointsCompleted to 1, which is set back to 0 just after, to
        // mean "no checkpoint yet".
        CheckPointReached();

        checkPointsCompleted = 0;

        // Removes a menu music object carried over into this scene, if there is one.
        if (GameObject.FindGameObjectWithTag("StartMusic") != null)
            Destroy(GameObject.FindGameObjectWithTag("StartMusic"));

        // Must follow the music cleanup; it only sets this object's own AudioSource volume.
        CheckForSound();

        AllAdsManager.LoadInterstitial();
        AllAdsManager.LoadBanner();
        AllAdsManager.LoadVideo();


        DeleteDoubleThings.DeleteNow();
        // Shifts the HUD down only if a banner already reports a height; other code can call this
        // public method again later.
        CheckForBannerAndRepositionPanels();
        // Adds the skip button's press and release handlers once per scene load. A second call
        // would register duplicates.
        AddClickListenersOnSkipLevelButton();

        Invoke("CheckAndEnableSkipLevelButton", 3f);     //make skip via hearts button enable or disable..!

    }

    /// <summary>
    /// The event name has no separators: level "City" 12 gives "levelStartedCity12Android".
    /// </summary>
    void TrackLevelStartedEvent()
    {
        Analytics.CustomEvent("levelStarted" + levelName + "" + levelNumber + "" + platform);

    }

    /// <summary>
    /// Every lookup here depends on fixed child indices under "GamePlay GUI", so reordering that
    /// hierarchy silently points these fields at the wrong objects.
    /// </summary>
    void GetEditorGameObjects()
    {
        GameObject panel = GameObject.Find("GamePlay GUI");

        faceMarker = panel.transform.GetChild(2).GetChild(2).gameObject;
        firstRedMark = panel.transform.GetChild(2).GetChild(0).gameObject;
        secondRedMark = panel.transform.GetChild(2).GetChild(1).gameObject;
        // The start marker is the first child of "Starting Segment", while respawning at the start
        // uses an object named "Start_Marker" instead.
        startMarker = GameObject.Find("Starting Segment").transform.GetChild(0).gameObject;
        pausePanel = panel.transform.GetChild(9).gameObject;
        completePanel = panel.transform.GetChild(10).gameObject;
        failPanel = panel.transform.GetChild(11).gameObject;
        scoreText = panel.transform.GetChild(6).GetChild(1).gameObject.GetComponent<Text>();
        curStarsText = panel.transform.GetChild(1).GetChild(2).GetChild(0).gameObject.GetComponent<Text>();
        curTrophiesText = panel.transform.GetChild(1).GetChild(1).GetChild(0).gameObject.GetComponent<Text>();
        curLivesText = panel.transform.GetChild(1).GetChild(0).GetChild(0).gameObject.GetComponent<Text>();
        ollieText = panel.transform.GetChild(8).GetChild(0).gameObject;
        shoveitText = panel.transform.GetChild(8).GetChild(1).gameObject;
        kickflipText = panel.transform.GetChild(8).GetChild(2).gameObject;
        slideText = panel.transform.GetChild(8).GetChild(3).gameObject;

        // Scans only direct children of "Environment". Names containing "Checkpoint" are
        // collected; a name containing "End Point" becomes the end marker, and the last such match
        // wins.
        List<GameObject> checkPointsList = new List<GameObject>();
        GameObject environment = GameObject.Find("Environment");
        for(int i = 0 ; i < environment.transform.childCount ; i++)
        {
            GameObject eItem = environment.transform.GetChild(i).gameObject;

            if (eItem.name.Contains("Checkpoint"))
            {
                checkPointsList.Add(eItem);
            }
            else if (eItem.name.Contains("End Point"))
            {
                endMarker = eItem;
            }

        }

        // Exactly two checkpoints are needed; they are ordered by x so firstCheckPoint is the
        // leftmost. With any other count, only a message is logged and both fields keep whatever
        // the inspector held.
        if(checkPointsList.Count == 2)
        {
            if (checkPointsList[0].transform.position.x < checkPointsList[1].transform.position.x)
            {
                firstCheckPoint = checkPointsList[0];
                secondCheckPoint = checkPointsList[1];
            }
            else
            {
                firstCheckPoint = checkPointsList[1];
                secondCheckPoint = checkPointsList[0];
            }
        }
        else
        {
            Debug.Log("all checkpoints were not found.");
        }
    }

    /// <summary>
    /// IsSound defaults to 1, so sound is on at 0.8 volume unless the key was explicitly stored as
    /// 0.
    /// </summary>
    void CheckForSound()
    {

        AudioSource source = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("IsSound", 1) == 0)
        {

            source.volume = 0f;
        }
        else
        {

            source.volume = 0.8f;
        }

    }

    /// <summary>
    /// Runs every frame, even while paused, since Time.timeScale does not stop Update; the marker
    /// then just stays put.
    /// </summary>
    void Update()
    {
        RepositionFaceMarker();
        UpdateScoreText();
    }

    public void CheckForBannerAndRepositionPanels()
    {
        if(AllAdsManager.banner != null && isWentDown == false)
        {
            // The banner height is converted from screen pixels to canvas units. For example, 100
            // px on a 1000 px tall screen with a 720-unit canvas gives 100 * 720 / 1000 = 72
            // units.
            float bannerHeightPixel = AllAdsManager.banner.GetHeightInPixels();
            float canvasHeight = GameObject.Find("GamePlay GUI").GetComponent<RectTransform>().sizeDelta.y;
            float bannerHeightMinus = bannerHeightPixel * canvasHeight / Screen.height;

            // A zero height means no banner is showing, and isWentDown stays false so a later call
            // can still shift the HUD.
            if (bannerHeightPixel > 0)
            {

                GameObject playGUI = GameObject.Find("GamePlay GUI");

                // The first three children of the GUI are the top panels; each moves down by the
                // banner height.
                for (int i = 0; i < 3; i++)
                {

                    GameObject topPanel = playGUI.transform.GetChild(i).gameObject;
                    Vector3 position = topPanel.GetComponent<RectTransform>().anchoredPosition3D;
                    Vector3 newPosition = new Vector3(position.x, position.y - bannerHeightMinus, position.z);
                    topPanel.GetComponent<RectTransform>().anchoredPosition3D = newPosition;

                }

                // Child 6 holds the score text (see GetEditorGameObjects) and is shifted by the
                // same amount.
                GameObject actionPanel = playGUI.transform.GetChild(6).gameObject;
                Vector3 positions = actionPanel.GetComponent<RectTransform>().anchoredPosition3D;
                Vector3 newPositions = new Vector3(positions.x, positions.y - bannerHeightMinus, positions.z);
                actionPanel.GetComponent<RectTransform>().anchoredPosition3D = newPositions;

                isWentDown = true;

            }
            
        }
    }

    /// <summary>
    /// Reads the per-run counts with their defaults, so right after Start this shows "X 0", "X 0"
    /// and "X 3".
    /// </summary>
    void ChangeLifeTrophyStar()
    {
        curStarsText.text = "X " + PlayerPrefs.GetInt("CurrentStars", 0);
        curTrophiesText.text = "X " + PlayerPrefs.GetInt("CurrentTrophies", 0);
        curLivesText.text = "X " + PlayerPrefs.GetInt("CurrentLives", 3);
    }

    /// <summary>
    /// Each star adds 1 to the run's count, 500 to the score and 1 to the lasting TotalStars total.
    /// </summary>
    public void StarWasCollected()
    {
        SoundManager.PlayStarCollectedSound();
        int count = PlayerPrefs.GetInt("CurrentStars", 0);
        count++;
        PlayerPrefs.SetInt("CurrentStars", count);
        ChangeLifeTrophyStar();
        AddScore(500);
        // TotalStars is never cleared in Start; it builds up across runs and appears on both end
        // panels and in shared messages.
        PlayerPrefs.SetInt("TotalStars" , PlayerPrefs.GetInt("TotalStars" , 0) + 1);
    }

    /// <summary>
    /// Each trophy adds 1 to the run's count and 1000 to the score; there is no lasting trophy
    /// total.
    /// </summary>
    public void TrophyWasCollected()
    {
        SoundManager.PlayTrophyCollectedSound();

        int count = PlayerPrefs.GetInt("CurrentTrophies", 0);
        count++;
        PlayerPrefs.SetInt("CurrentTrophies", count);
        ChangeLifeTrophyStar();
        AddScore(1000);
    }

    /// <summary>
    /// The text pops in for 0.5 s. The Invoke with the same time hides it and only then awards 300
    /// points.
    /// </summary>
    public void OlliePerformed()
    {
        float time = 0.5f;
        ollieText.SetActive(true);

        GUITween.ScaleFrom(ollieText, GUITween.Hash("scale", new Vector3(0, 0, 0), "easetype", GUITween.EaseType.spring, "time", time,
                                    "islocal", true));
        Invoke("DisableOllieText", time);
    }

    void DisableOllieText()
    {
        ollieText.SetActive(false);
        AddScore(300);
    }

    /// <summary>
    /// The Invoke waits time plus delay (0.6 s), so the text is hidden and the 300 points awarded
    /// when the rotation ends.
    /// </summary>
    public void ShoveItPerformed()
    {
        float time = 0.5f;
        float delay = 0.1f;

        shoveitText.SetActive(true);
        GUITween.RotateBy(shoveitText, GUITween.Hash("x", 0f, "y", 2f, "z", 0f, "time", time, "delay", delay,
                       "islocal", true, "easetype", GUITween.EaseType.spring));

        Invoke("DisableShoveItText", time + delay);

    }

    void DisableShoveItText()
    {
        shoveitText.SetActive(false);
        AddScore(300);
    }

    /// <summary>
    /// Same timing as the shove-it, but the rotation is about x; worth 300 points once the text
    /// hides.
    /// </summary>
    public void KickFlipPerformed()
    {
        float time = 0.5f;
        float delay = 0.1f;

        kickflipText.SetActive(true);
        GUITween.RotateBy(kickflipText, GUITween.Hash("x", 2f, "y", 0f, "z", 0f, "time", time, "delay", delay,
                       "islocal", true, "easetype", GUITween.EaseType.spring));

        Invoke("DisableKickFlipText", time + delay);

    }

    void DisableKickFlipText()
    {
        kickflipText.SetActive(false);
        AddScore(300);
    }

    /// <summary>
    /// Plays the railing sound at once; the 500 points come when the text hides 0.6 s later.
    /// </summary>
    public void SlidePerformed()
    {
        SoundManager.PlayOnRailingSound();
        float time = 0.5f;
        float delay = 0.1f;

        slideText.SetActive(true);
        GUITween.RotateBy(slideText, GUITween.Hash("x", 0f, "y", 0f, "z", 2f, "time", time, "delay", delay,
                       "islocal", true, "easetype", GUITween.EaseType.spring));

        Invoke("DisableSlideText", time + delay);

    }
    void DisableSlideText()
    {
        slideText.SetActive(false);
        AddScore(500);
    }

    /// <summary>
    /// The only place the score grows; the text is also refreshed each frame by Update.
    /// </summary>
    public void AddScore(int scoreToAdd)
    {
        currentScore += scoreToAdd;
		UpdateScoreText();
    }

    /// <summary>
    /// Copies the level identity and then destroys the source component, so it must run only once
    /// per scene. Until it runs at 0.5 s, levelName and levelNumber hold their inspector values.
    /// </summary>
    void NameAndNumber()
    {
        levelName = GetComponent<GetNameNumberCamRatio>().levellName;
        levelNumber = GetComponent<GetNameNumberCamRatio>().levelNumber;

        Destroy(GetComponent<GetNameNumberCamRatio>());
    }

    /// <summary>
    /// Maps a world x onto a 545-unit bar centred at 0, from -272.5 to 272.5. Example: a stage 100
    /// units long with the first checkpoint 40 units in gives -272.5 + 40 * 545 / 100 = -54.5.
    /// </summary>
    void RepositionRedMarks()
    {
        float firstWidth = firstCheckPoint.transform.position.x - startMarker.transform.position.x;
        float firstMarkPos = -272.5f + ((firstWidth * 545) / lengthOfStage);
        firstRedMark.transform.localPosition = new Vector3(firstMarkPos, firstRedMark.transform.localPosition.y, firstRedMark.transform.localPosition.z);

        float secondWidth = secondCheckPoint.transform.position.x - startMarker.transform.position.x;
        float secondMarkPos = -272.5f + ((secondWidth * 545) / lengthOfStage);
        secondRedMark.transform.localPosition = new Vector3(secondMarkPos, secondRedMark.transform.localPosition.y, secondRedMark.transform.localPosition.z);
    }

    /// <summary>
    /// Uses the same mapping as the red marks, every frame. The result is not clamped, so a player
    /// left of the start or right of the end moves the face past the bar's ends.
    /// </summary>
    void RepositionFaceMarker()
    {
        float width = player.position.x - startMarker.transform.position.x;
        float position = -272.5f + ((width * 545) / lengthOfStage);
        faceMarker.transform.localPosition = new Vector3(position, faceMarker.transform.localPosition.y, faceMarker.transform.localPosition.z);
    }

    /// <summary>
    /// Renders for example "1500" on one line and "LEVEL - 3" on the next.
    /// </summary>
    void UpdateScoreText()
    {
        scoreText.text = "" + currentScore + "\nLEVEL - " + levelNumber;
    }

    /// <summary>
    /// Shows the pause panel, hides the listed buttons and freezes game time.
    /// </summary>
    public void PauseButton()
    {
        SoundManager.PlayButtonClickSound();

        pausePanel.SetActive(true);
        isPaused = true;

        float scaleVal = 0f;
        // The tween passes ignoretimescale because Time.timeScale is set to 0 just below.
        GUITween.ScaleFrom(pausePanel, GUITween.Hash("scale", new Vector3(scaleVal, scaleVal, scaleVal), "time", 0.5f,
                                            "easetype", GUITween.EaseType.spring, "ignoretimescale", true));

        for (int i = 0; i < buttonsToDisableOnPause.Length ; i++)
            buttonsToDisableOnPause[i].SetActive(false);


        Time.timeScale = 0f;
    }

    /// <summary>
    /// Every Clicked/Released pair follows one pattern. Pressing halves the button image's scale
    /// and plays the click; releasing doubles it back and then does the button's action.
    /// </summary>
    public void PausePanelResumeButtonClicked()
    {
        GameObject resume_img = pausePanel.transform.GetChild(1).gameObject;
        Vector3 scale = resume_img.transform.localScale;
        resume_img.transform.localScale = scale / 2f;

        SoundManager.PlayButtonClickSound();

    }

    public void PausePanelResumeButtonReleased()
    {
        GameObject resume_img = pausePanel.transform.GetChild(1).gameObject;
        Vector3 scale = resume_img.transform.localScale;
        resume_img.transform.localScale = scale * 2f;

        float scaleVal = 0f;
        // The panel tweens toward zero scale and, when done, calls GameResumed on this object;
        // until then the game stays paused.
        GUITween.ScaleTo(pausePanel, GUITween.Hash("scale", new Vector3(scaleVal, scaleVal, scaleVal), "time", 0.5f, "easetype", GUITween.EaseType.easeInBack, "oncomplete",
                                                        "GameResumed", "oncompletetarget", this.gameObject, "ignoretimescale", true));
    }

    public void GameResumed()
    {
        pausePanel.SetActive(false);
        isPaused = false;
        // The closing tween leaves the panel at zero scale, so it is set back to 1 here, ready for
        // the next pause to pop it open again.
        pausePanel.transform.localScale = new Vector3(1,1,1);

        for (int i = 0; i < buttonsToDisableOnPause.Length; i++)
            buttonsToDisableOnPause[i].SetActive(true);


        // Game time restarts only after the close animation has finished.
        Time.timeScale = 1f;

    }

    public void PausePanelRestartClicked()
    {
        GameObject restart_img = pausePanel.transform.GetChild(2).gameObject;
        Vector3 scale = restart_img.transform.localScale;
        restart_img.transform.localScale = scale / 2f;

        SoundManager.PlayButtonClickSound();

    }

    public void PausePanelRestartReleased()
    {
        GameObject restart_img = pausePanel.transform.GetChild(2).gameObject;
        Vector3 scale = restart_img.transform.localScale;
        restart_img.transform.localScale = scale * 2f;

        // Reloads the current scene by name. Time is unfrozen first, because pausing set it to 0.
        string scene = SceneManager.GetActiveScene().name;
        Time.timeScale = 1;     // game is paused to reducing this to 1
        SimpleSceneFader.ChangeSceneWithFade(scene);

    }

    public void PausePanelHomeClicked()
    {
        GameObject home_img = pausePanel.transform.GetChild(3).gameObject;
        Vector3 scale = home_img.transform.localScale;
        home_img.transform.localScale = scale / 2f;

        SoundManager.PlayButtonClickSound();
    }

    public void PausePanelHomeReleased()
    {
        GameObject home_img = pausePanel.transform.GetChild(3).gameObject;
        Vector3 scale = home_img.transform.localScale;
        home_img.transform.localScale = scale * 2f;

        Time.timeScale = 1;     // game is paused to reducing this to 1
        // The banner is hidden before leaving for the menu; a restart of the same level keeps it.
        AllAdsManager.HideBanner();
        SimpleSceneFader.ChangeSceneWithFade("Start");

    }

    public void EndRestartClicked()
    {
        GameObject replay_img = completePanel.transform.GetChild(6).gameObject;
        Vector3 scale = replay_img.transform.localScale;
        replay_img.transform.localScale = scale / 2f;

        SoundManager.PlayButtonClickSound();
    }

    public void EndRestartReleased()
    {
        GameObject replay_img = completePanel.transform.GetChild(6).gameObject;
        Vector3 scale = replay_img.transform.localScale;
        replay_img.transform.localScale = scale * 2f;

        // The complete panel never changes Time.timeScale, so the reload needs no reset.
        string scene = SceneManager.GetActiveScene().name;
        SimpleSceneFader.ChangeSceneWithFade(scene);
    }

    public void EndHomeClicked()
    {
        GameObject home_img = completePanel.transform.GetChild(7).gameObject;
        Vector3 scale = home_img.transform.localScale;
        home_img.transform.localScale = scale / 2f;

        SoundManager.PlayButtonClickSound();
    }

    public void EndHomeReleased()
    {
        GameObject home_img = completePanel.transform.GetChild(7).gameObject;
        Vector3 scale = home_img.transform.localScale;
        home_img.transform.localScale = scale * 2f;

        AllAdsManager.HideBanner();
        SimpleSceneFader.ChangeSceneWithFade("Start");
    }

    public void EndNextClicked()
    {
        GameObject next_img = completePanel.transform.GetChild(8).gameObject;
        Vector3 scale = next_img.transform.localScale;
        next_img.transform.localScale = scale / 2f;

        SoundManager.PlayButtonClickSound();
    }

    public void EndNextReleased()
    {
        GameObject next_img = completePanel.transform.GetChild(8).gameObject;
        Vector3 scale = next_img.transform.localScale;
        next_img.transform.localScale = scale * 2f;

        // Builds the next scene name, for example "City" level 3 gives "City_Level_4".
        int newNumber = levelNumber + 1;
        string levelToLoad = "" + levelName + "_Level_" + newNumber;
        // Level 30 is a world's last: as on a skip, Next leads to the Forest's select after City,
        // else to "Start".
        if (newNumber == 31)
        {
            AllAdsManager.HideBanner();
            levelToLoad = levelName == "City" ? "Forest_Level_Select" : "Start";
        }
        SimpleSceneFader.ChangeSceneWithFade(levelToLoad);

    }

    public void EndMoreGamesClicked()
    {
        GameObject moreGames_img = completePanel.transform.GetChild(9).gameObject;
        Vector3 scale = moreGames_img.transform.localScale;
        moreGames_img.transform.localScale = scale / 2f;

        SoundManager.PlayButtonClickSound();
    }

    public void EndMoreGamesReleased()
    {
        GameObject moreGames_img = completePanel.transform.GetChild(9).gameObject;
        Vector3 scale = moreGames_img.transform.localScale;
        moreGames_img.transform.localScale = scale * 2f;

        // Available from the complete panel; the fail panel has a matching handler.
        AllAdsManager.ShowMoreGames();
    }

    
    public void EndShareClicked()
    {
        GameObject share_img = completePanel.transform.GetChild(10).gameObject;
        Vector3 scale = share_img.transform.localScale;
        share_img.transform.localScale = scale / 2f;

        SoundManager.PlayButtonClickSound();

    }

    public void EndShareReleased()
    {
        GameObject share_img = completePanel.transform.GetChild(10).gameObject;
        Vector3 scale = share_img.transform.localScale;
        share_img.transform.localScale = scale * 2f;

        // The message reports the lasting TotalStars and the CityCurrentLevel value (default 1),
        // whatever world is being played.
        NativeShare.Instance.ShareNow(
            "I am enjoying this skating game. I have collected " + PlayerPrefs.GetInt("TotalStars" , 0)
            + " stars & completed " + PlayerPrefs.GetInt("CityCurrentLevel", 1) + " levels. Can you beat me ?\n#TheSkaterBoy" +
            "\n"+"iOS = " + IOS_LINK + "\n"+"Android = " + ANDROID_LINK 
            , "Share via..!");

        // The complete and fail share buttons log different event names, so the two can be told
        // apart.
        Analytics.CustomEvent("sharedLevelComplete" + platform);
    }

    public void FailShareClicked()
    {
        GameObject share_img = failPanel.transform.GetChild(4).gameObject;
        Vector3 scale = share_img.transform.localScale;
        share_img.transform.localScale = scale / 2f;
        SoundManager.PlayButtonClickSound();
    }

    public void FailShareReleased()
    {
        GameObject share_img = failPanel.transform.GetChild(4).gameObject;
        Vector3 scale = share_img.transform.localScale;
        share_img.transform.localScale = scale * 2f;

        NativeShare.Instance.ShareNow(
            "I am enjoying this skating game. I have collected " + PlayerPrefs.GetInt("TotalStars", 0)
            + " stars & completed " + PlayerPrefs.GetInt("CityCurrentLevel", 1) + " levels. Can you beat me ?\n#TheSkaterBoy" +
            "\n" + "iOS = " + IOS_LINK + "\n" + "Android = " + ANDROID_LINK
            , "Share via..!");

        Analytics.CustomEvent("sharedLevelFail" + platform);
    }

    public void FailRestartClicked()
    {
        GameObject replay_img = failPanel.transform.GetChild(5).gameObject;
        Vector3 scale = replay_img.transform.localScale;
        replay_img.transform.localScale = scale / 2f;
        SoundManager.PlayButtonClickSound();
    }

    /// <summary>
    /// Restarts the level with the same scene-name reload as the complete panel.
    /// </summary>
    public void FailRestartReleased()
    {
        GameObject replay_img = failPanel.transform.GetChild(5).gameObject;
        Vector3 scale = replay_img.transform.localScale;
        replay_img.transform.localScale = scale * 2f;

        string scene = SceneManager.GetActiveScene().name;
        SimpleSceneFader.ChangeSceneWithFade(scene);

    }

    public void FailHomeClicked()
    {
        GameObject home_img = failPanel.transform.GetChild(6).gameObject;
        Vector3 scale = home_img.transform.localScale;
        home_img.transform.localScale = scale / 2f;
        SoundManager.PlayButtonClickSound();
    }

    public void FailHomeReleased()
    {
        GameObject home_img = failPanel.transform.GetChild(6).gameObject;
        Vector3 scale = home_img.transform.localScale;
        home_img.transform.localScale = scale * 2f;

        AllAdsManager.HideBanner();
        SimpleSceneFader.ChangeSceneWithFade("Start");
    }

    public void FailMoreGameClicked()
    {
        GameObject moreGames_img = failPanel.transform.GetChild(7).gameObject;
        Vector3 scale = moreGames_img.transform.localScale;
        moreGames_img.transform.localScale = scale / 2f;
        SoundManager.PlayButtonClickSound();
    }

    public void FailMoreGameReleased()
    {
        GameObject moreGames_img = failPanel.transform.GetChild(7).gameObject;
        Vector3 scale = moreGames_img.transform.localScale;
        moreGames_img.transform.localScale = scale * 2f;

        AllAdsManager.ShowMoreGames();
    }

    public void FailSaveMeClicked()
    {
        GameObject save_img = failPanel.transform.GetChild(3).GetChild(1).gameObject;
        Vector3 scale = save_img.transform.localScale;
        save_img.transform.localScale = scale / 2f;
        SoundManager.PlayButtonClickSound();
    }

    /// <summary>
    /// Charges the save-me price in hearts, closes the fail panel and respawns at the last
    /// checkpoint with the level still running.
    /// </summary>
    public void FailSaveMeReleased()
    {
        GameObject save_img = failPanel.transform.GetChild(3).GetChild(1).gameObject;
        Vector3 scale = save_img.transform.localScale;
        save_img.transform.localScale = scale * 2f;

        // TotalLives defaults to 10. The charge is half of saveMePrice, which equals the price
        // just shown: on the first failure 1 is shown and saveMePrice becomes 2, so 2 / 2 = 1
        // heart is taken; on the second, 2 is shown, it becomes 4, and 2 is taken.
        int total = PlayerPrefs.GetInt("TotalLives", 10);

        total -= (saveMePrice / 2);             //because saveMePrice is increasing & I used it on save me..! also

        PlayerPrefs.SetInt("TotalLives" , total);

        // The same halved value is kept for the analytics parameter.
        int priceIUsedNow = saveMePrice / 2;

        // Refreshes the heart counts on both panels and re-checks the save-me button against the
        // new total.
        GetHeartAndStars();
        CheckAndEnableSaveMeButton();
        //Resume and Enable Complete panel items
        for (int i = 0; i < disableOnComplete.Length; i++)
        {
            disableOnComplete[i].SetActive(true);
        }

        failPanel.SetActive(false);
        // Uses checkPointsCompleted to choose the respawn point and restores the snapshot taken
        // there.
        StartFromLastCheckPoint();

        string eventName = "saveMeOn" + levelName + "" + levelNumber + "" + platform;

        Dictionary<string, object> parameters = new Dictionary<string, object>();

        parameters.Add("saveMePrice", priceIUsedNow);

        //Analytics
        Analytics.CustomEvent(eventName, parameters);

    }

    public void FailSkipLevelClicked()
    {
        GameObject skip_img = failPanel.transform.GetChild(10).GetChild(1).gameObject;
        Vector3 scale = skip_img.transform.localScale;
        skip_img.transform.localScale = scale / 2f;
        SoundManager.PlayButtonClickSound();
    }

    /// <summary>
    /// This handler and the press handler are wired in code by AddClickListenersOnSkipLevelButton,
    /// not in the inspector.
    /// </summary>
    public void FailSkipLevelReleased()
    {
        GameObject skip_img = failPanel.transform.GetChild(10).GetChild(1).gameObject;
        Vector3 scale = skip_img.transform.localScale;
        skip_img.transform.localScale = scale * 2f; 
        SoundManager.PlayButtonClickSound();

        SkipTheLevelNow();
    }

    /// <summary>
    /// Charges skipLevelPrice with no balance check of its own. The button's EventTrigger is
    /// disabled by CheckAndEnableSkipLevelButton when hearts are short.
    /// </summary>
    void SkipTheLevelNow()
    {

        //Detect Which skip it is used now..! before the skip Level Price changes..!

        int total = PlayerPrefs.GetInt("TotalLives", 10);
        total -= skipLevelPrice;
        PlayerPrefs.SetInt("TotalLives", total);

        //For Analytics
        string eventName = "skippedLevel" + levelName + "" + levelNumber + "" + platform;
        // The price is logged before anything else changes, so the event records what this skip
        // actually cost.
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("skipPrice", skipLevelPrice);

        Analytics.CustomEvent(eventName, parameters);

        GetHeartAndStars();
        // Flags are written before the scene changes, so the next level is already unlocked when
        // it loads.
        UnlockNextLevel();

        int newNumber = levelNumber + 1;
        // Levels run from 1 to 30. Level 30 leads to the next world's select scene, or to "Start"
        // after Forest and Desert.
        if (newNumber <= 30)
        {
            //load next level directly
            string levelToLoad = "" + levelName + "_Level_" + (newNumber);
            SimpleSceneFader.ChangeSceneWithFade(levelToLoad);

        }

        else if(newNumber == 31)
        {
            //go back to menu
            if (levelName == "City")
            {
                AllAdsManager.HideBanner();
                SimpleSceneFader.ChangeSceneWithFade("Forest_Level_Select");
                
            }

            else if (levelName == "Forest")
            {
                AllAdsManager.HideBanner();
                SimpleSceneFader.ChangeSceneWithFade("Start");
                
            }

            else if (levelName == "Desert")
            {
                AllAdsManager.HideBanner();
                SimpleSceneFader.ChangeSceneWithFade("Start");
            }
        }

    }

    /// <summary>
    /// Runs only once per panel opening: a second call while the panel is active just logs.
    /// </summary>
    public void LevelComplete()
    {
        if(!completePanel.activeSelf)
        {
            completePanel.SetActive(true);
            SoundManager.PlayWinSound();

            ShopManager.ReportStarsToLeaderboard();

            //change complete panel position up
            if (AllAdsManager.banner != null)
            {
                // The banner height is converted to canvas units as in
                // CheckForBannerAndRepositionPanels.
                float bannerHeightPixel = AllAdsManager.banner.GetHeightInPixels();
                float canvasHeight = GameObject.Find("GamePlay GUI").GetComponent<RectTransform>().sizeDelta.y;
                float bannerHeightMinus = bannerHeightPixel * canvasHeight / Screen.height;

                // Half of the canvas height the panel does not fill, that is the gap above a
                // centred panel.
                float myPanelPosMinus = (canvasHeight - completePanel.GetComponent<RectTransform>().sizeDelta.y) / 2f;

                // The panel's y becomes the gap minus the banner height. Example: banner 72 units,
                // canvas 720, panel 600, so the gap is 60 and y = -(72 - 60) = -12. A banner
                // smaller than the gap gives a positive y.
                bannerHeightMinus = bannerHeightMinus - myPanelPosMinus;

                if (bannerHeightPixel > 0)
                {
                    Vector3 position = completePanel.GetComponent<RectTransform>().anchoredPosition3D;
                    Vector3 newPosition = new Vector3(position.x, 0f - bannerHeightMinus, position.z);
                    completePanel.GetComponent<RectTransform>().anchoredPosition3D = newPosition;
                }
            }
            

            float scaleVal = 0f;
            GUITween.ScaleFrom(completePanel, GUITween.Hash("scale", new Vector3(scaleVal, scaleVal, scaleVal), "time", 0.5f,
            "easetype", GUITween.EaseType.spring));

            //Disable GameObjects
            for (int i = 0; i < disableOnComplete.Length; i++)
            {
                disableOnComplete[i].SetActive(false);
            }

            //Set Best Score
            if(currentScore >= PlayerPrefs.GetInt("" + levelName + "" + levelNumber + "BestScore", 0))
            {
                // The test uses >=, so an equal score simply rewrites the stored best. Keys look
                // like "City3BestScore".
                PlayerPrefs.SetInt("" + levelName + "" + levelNumber + "BestScore", currentScore);
            }

            //Show Score
            Text ScoreText = completePanel.transform.GetChild(4).GetChild(0).gameObject.GetComponent<Text>();
            ScoreText.text = "" + currentScore;
            Text bestScoreText = completePanel.transform.GetChild(5).GetChild(0).gameObject.GetComponent<Text>();
            bestScoreText.text = "" + PlayerPrefs.GetInt("" + levelName + "" + levelNumber + "BestScore", 0);

            // Order matters: the player is frozen first, then the badge flags are set by
            // CheckCurrentAchievements before AnimateTrophyHeartStar reads them. UnlockNextLevel
            // waits 1 s.
            PlayerThingsOnWin();
            GetHeartAndStars();
            CheckCurrentAchievements();
            AnimateTrophyHeartStar();
            Invoke("UnlockNextLevel", 1f);

            // Every third level asks for a review until one is given. That branch excludes the ads
            // branch, so such levels show no win ads while the review is still pending.
            if (levelNumber % 3 == 0 && PlayerPrefs.GetInt("AlreadyReviewed", 0) == 0)
            {
                Invoke("AskForReview", 1f);
            }

            //Dont show ads if no ads package is purchased
            else if (PlayerPrefs.GetInt("AdsRemoved", 0) == 0)
            {
                // The interstitial is shown at 0.5 s. The video offer dialog appears at 1 s, and
                // only if a video ad object exists.
                Invoke("ShowWinAds", 0.5f);

                if(AllAdsManager.videoAd != null)
                    Invoke("ShowVideoAdDialogBox", 1f);      // dont create box when video is not loaded..!
            }
            
            //Analytics
            Analytics.CustomEvent("levelCompleted" + levelName + "" + levelNumber + "" + platform);
        }

        else
        {
            Debug.Log("already actived win panel");
        }

    }

    /// <summary>
    /// Each call adds VideoAdDialogOKButton to the dialog event, so pressing the dialog button
    /// shows the video.
    /// </summary>
    void ShowVideoAdDialogBox()
    {
        DialogManager.CreateDialogBox("Free Gift", "Would you like to watch a video & receive '2 FREE HEARTS ?'");
        DialogManager.OnDialogButtonPressed += VideoAdDialogOKButton;

    }

    /// <summary>
    /// Writes lasting progress for the finished or skipped level: unlocks the next level or world,
    /// records per-level badge flags, and advances the world's current-level marker.
    /// </summary>
    void UnlockNextLevel()
    {
        int newNumber = levelNumber + 1;
        if (newNumber <= 30)
        {
            // The key looks like "City4Unlocked"; a level that is already unlocked is left as it
            // is.
            if (PlayerPrefs.GetInt("" + levelName + "" + (newNumber) + "Unlocked", 0) == 0)
            {
                PlayerPrefs.SetInt("" + levelName + "" + (newNumber) + "Unlocked", 1);

            }

        }

        else if(newNumber == 31)
        {
            if(levelName == "City" && PlayerPrefs.GetInt("IsForestUnlocked", 0) == 0)
            {
                PlayerPrefs.SetInt("IsForestUnlocked", 1);
            }

            if(levelName == "Forest" && PlayerPrefs.GetInt("IsDesertUnlocked", 0) == 0)
            {
                PlayerPrefs.SetInt("IsDesertUnlocked", 1);
            }
        }

        // Stars needed for the all-stars badge: levels 1 to 5 need 15, 6 to 10 need 20, 11 to 15
        // need 25, 16 to 20 need 30, 21 to 25 need 40 and 26 to 30 need 50. Any other number keeps
        // 15.
        int stars = 15;
        if (levelNumber <= 5)
            stars = 15;
        else if (levelNumber >= 6 && levelNumber <= 10)
            stars = 20;
        else if (levelNumber >= 11 && levelNumber <= 15)
            stars = 25;
        else if (levelNumber >= 16 && levelNumber <= 20)
            stars = 30;
        else if (levelNumber >= 21 && levelNumber <= 25)
            stars = 40;
        else if (levelNumber >= 26 && levelNumber <= 30)
            stars = 50;

        // Needs an exact match with the target; 5 trophies and all 3 run lives give the other two
        // per-level flags.
        if (PlayerPrefs.GetInt("CurrentStars", 0) == stars)
        {
            PlayerPrefs.SetInt("" + levelName + "" + levelNumber + "AllStars", 1);

        }

        if (PlayerPrefs.GetInt("CurrentTrophies", 0) == 5)
        {
            PlayerPrefs.SetInt("" + levelName + "" + levelNumber + "AllTrophies", 1);


        }

        if (PlayerPrefs.GetInt("CurrentLives", 3) == 3)
        {
            PlayerPrefs.SetInt("" + levelName + "" + levelNumber + "NoSlam", 1);


        }

        // The world's current level only moves forward and is capped at 30, so replaying an
        // earlier level never lowers it.
        int currentlevel = PlayerPrefs.GetInt("" + levelName + "CurrentLevel", 1);

        if (newNumber > currentlevel && newNumber <= 30)
        {
            PlayerPrefs.SetInt("" + levelName + "CurrentLevel", (newNumber));
        }



    }

    void ShowWinAds()
    {
        AllAdsManager.ShowInterstitial();
    }

    /// <summary>
    /// Pressing the dialog button runs ReviewNow, which records the review so AskForReview is not
    /// scheduled again.
    /// </summary>
    void AskForReview()
    {
        DialogManager.CreateDialogBox("Review Us.!", "We know that you love the game. Would you please take a moment & leave 5 star review for us on app store ?");
        DialogManager.OnDialogButtonPressed += ReviewNow;

    }

    void ReviewNow()
    {
        PlayerPrefs.SetInt("AlreadyReviewed", 1);
        // The Android store link is opened here, on every platform.
        Application.OpenURL(ANDROID_LINK);
    }


    /// <summary>
    /// Freezes the player in the win pose: no animation, the win sprite, a 2.6-unit tall collider
    /// lowered by 0.3, no velocity, zero minimum speed, and Movement's static flags marking the run
    /// as over.
    /// </summary>
    void PlayerThingsOnWin()
    {
        player.gameObject.GetComponent<Animator>().enabled = false;

        player.gameObject.GetComponent<SpriteRenderer>().sprite = winImage;

        BoxCollider2D bc = player.gameObject.GetComponent<BoxCollider2D>();
        bc.size = new Vector2(bc.size.x, 2.6f);

        var pos = player.gameObject.transform.position;
        player.gameObject.transform.position = new Vector3(pos.x, pos.y - 0.3f, pos.z);

        player.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f,0f);

        player.gameObject.GetComponent<Movement>().minimumSpeed = 0f;

        Movement.isDead = true;
        Movement.isStarted = false;

    }

    /// <summary>
    /// Unlocks one achievement for each fifth level (5 gives index 0, up to 30 giving 5). It also
    /// sets the per-run badge flags that AnimateTrophyHeartStar reads next, using the same star
    /// table as UnlockNextLevel.
    /// </summary>
    void CheckCurrentAchievements()
    {
        int noOfStars = 15;
        if (levelNumber <= 5)
            noOfStars = 15;
        else if (levelNumber >= 6 && levelNumber <= 10)
            noOfStars = 20;
        else if (levelNumber >= 11 && levelNumber <= 15)
            noOfStars = 25;
        else if (levelNumber >= 16 && levelNumber <= 20)
            noOfStars = 30;
        else if (levelNumber >= 21 && levelNumber <= 25)
            noOfStars = 40;
        else if (levelNumber >= 26 && levelNumber <= 30)
            noOfStars = 50;

        switch (levelNumber)
        {
            case 5: ShopManager.UnlockAchievement(0); break;
            case 10: ShopManager.UnlockAchievement(1); break;
            case 15: ShopManager.UnlockAchievement(2); break;
            case 20: ShopManager.UnlockAchievement(3); break;
            case 25: ShopManager.UnlockAchievement(4); break;
            case 30: ShopManager.UnlockAchievement(5); break;
        }

        if (PlayerPrefs.GetInt("CurrentStars", 0) == noOfStars)
        {
            PlayerPrefs.SetInt("CurrentAllStars", 1);

        }

        if (PlayerPrefs.GetInt("CurrentTrophies", 0) == 5)
        {
            PlayerPrefs.SetInt("CurrentAllTrophies", 1);


        }

        if (PlayerPrefs.GetInt("CurrentLives", 3) == 3)
        {
            PlayerPrefs.SetInt("CurrentNoSlam", 1);


        }

    }

    /// <summary>
    /// Each of the three badges is either animated or hidden. A badge earned for the first time on
    /// this level also flies a heart to the counter and grants one life.
    /// </summary>
    void AnimateTrophyHeartStar()
    {
        GameObject allTrophy = completePanel.transform.GetChild(1).GetChild(1).gameObject;
        GameObject noSlam = completePanel.transform.GetChild(2).GetChild(1).gameObject;
        GameObject allStar = completePanel.transform.GetChild(3).GetChild(1).gameObject;
        

        // A flag of 1 comes only from CheckCurrentAchievements in this run, since Start deleted
        // the key.
        if (PlayerPrefs.GetInt("CurrentAllTrophies",0) == 1)
        {
            allTrophy.AddComponent<GUIEffects>();
            allTrophy.GetComponent<GUIEffects>().ApplyRandomEffects();

            // The rewarded flag is stored per level, so each badge pays out at most once per
            // level, giving at most three hearts per level.
            if (PlayerPrefs.GetInt("AllTrophiesRewarded" + levelName + "" + levelNumber, 0) == 0)
            {
                //Show Reward

                GameObject heart = completePanel.transform.GetChild(1).GetChild(3).gameObject;
                heart.SetActive(true);
                // Fixed local target for the heart, in the complete panel's layout units.
                Vector3 pos = new Vector3(458.5f, 94.5f, 0);
                // The heart pops in after 2 s and moves after 3 s. At 4 s the life is added and
                // the heart destroyed, so the count changes as the animation ends.
                GUITween.ScaleFrom(heart, GUITween.Hash("scale", new Vector3(0, 0, 0), "time", 1f, "delay", 2f, "easetype",
                                                   GUITween.EaseType.spring, "islocal", true));
                GUITween.MoveTo(heart, GUITween.Hash("position", pos, "islocal", true, "time", 1f, "easetype",
                                                    GUITween.EaseType.spring, "delay", 3f));
                Invoke("AddReward", 4f);
                Destroy(heart, 4f);

                // Set immediately rather than at 4 s, so leaving the scene early still counts the
                // reward as given even though AddReward never runs.
                PlayerPrefs.SetInt("AllTrophiesRewarded" + levelName + "" + levelNumber, 1);

                //Analytics
                Analytics.CustomEvent("allTrophy" + levelName + "" + levelNumber + "" + platform);
            }
        }

        else
        {
            allTrophy.SetActive(false);
        }

        // Same flow as the trophy badge, with its own reward key and target position.
        if (PlayerPrefs.GetInt("CurrentNoSlam", 0) == 1)
        {
            noSlam.AddComponent<GUIEffects>();
            noSlam.GetComponent<GUIEffects>().ApplyRandomEffects();

            if (PlayerPrefs.GetInt("NoSlamsRewarded" + levelName + "" + levelNumber, 0) == 0)
            {
                //Show Reward

                GameObject heart = completePanel.transform.GetChild(2).GetChild(3).gameObject;
                heart.SetActive(true);
                Vector3 pos = new Vector3(258.5f, 94.5f, 0);
                GUITween.ScaleFrom(heart, GUITween.Hash("scale", new Vector3(0, 0, 0), "time", 1f, "delay", 2f, "easetype",
                                                   GUITween.EaseType.spring, "islocal", true));
                GUITween.MoveTo(heart, GUITween.Hash("position", pos, "islocal", true, "time", 1f, "easetype",
                                                    GUITween.EaseType.spring, "delay", 3f));

                Invoke("AddReward", 4f);
                Destroy(heart, 4f);

                PlayerPrefs.SetInt("NoSlamsRewarded" + levelName + "" + levelNumber, 1);

                //Analytics
                Analytics.CustomEvent("noSlam" + levelName + "" + levelNumber + "" + platform);
            }
        }

        else
        {
            noSlam.SetActive(false);
        }

        // Same flow for the all-stars badge.
        if (PlayerPrefs.GetInt("CurrentAllStars", 0) == 1)
        {
            allStar.AddComponent<GUIEffects>();
            allStar.GetComponent<GUIEffects>().ApplyRandomEffects();

            if (PlayerPrefs.GetInt("AllStarsRewarded" + levelName + "" + levelNumber, 0) == 0)
            {
                //Show Reward

                GameObject heart = completePanel.transform.GetChild(3).GetChild(3).gameObject;
                heart.SetActive(true);
                Vector3 pos = new Vector3(58.5f, 94.5f, 0);
                GUITween.ScaleFrom(heart, GUITween.Hash("scale", new Vector3(0, 0, 0), "time", 1f, "delay", 2f, "easetype",
                                                   GUITween.EaseType.spring, "islocal", true));
                GUITween.MoveTo(heart, GUITween.Hash("position", pos, "islocal", true, "time", 1f, "easetype",
                                                    GUITween.EaseType.spring, "delay", 3f));

                Invoke("AddReward", 4f);
                Destroy(heart, 4f);

                PlayerPrefs.SetInt("AllStarsRewarded" + levelName + "" + levelNumber, 1);

                //Analytics
                Analytics.CustomEvent("allStar" + levelName + "" + levelNumber + "" + platform);
            }
        }

        else
        {
            allStar.SetActive(false);
        }
    }


    /// <summary>
    /// Adds one lasting life per call and refreshes both panels' heart counts; it is queued once
    /// for each newly rewarded badge.
    /// </summary>
    void AddReward()
    {
        int total = PlayerPrefs.GetInt("TotalLives", 10);
        total += 1;
        PlayerPrefs.SetInt("TotalLives", total);
        GetHeartAndStars();

    }
    /// <summary>
    /// Follows the same steps as LevelComplete, but also prices the save-me and skip buttons and
    /// does not unlock anything.
    /// </summary>
    public void LevelFailed()
    {
        if (!failPanel.activeSelf)
        {
            failPanel.SetActive(true);
            SoundManager.PlayFailSound();

            ShopManager.ReportStarsToLeaderboard();

            //change failPanel Y position upwards
            if (AllAdsManager.banner != null)
            {
                float bannerHeightPixel = AllAdsManager.banner.GetHeightInPixels();
                float canvasHeight = GameObject.Find("GamePlay GUI").GetComponent<RectTransform>().sizeDelta.y;
                float bannerHeightMinus = bannerHeightPixel * canvasHeight / Screen.height;

                // Same banner offset as in LevelComplete, measured against the fail panel's
                // height.
                float myPanelPosMinus = (canvasHeight - failPanel.GetComponent<RectTransform>().sizeDelta.y) / 2f;

                bannerHeightMinus = bannerHeightMinus - myPanelPosMinus;

                if (bannerHeightPixel > 0)
                {
                    Vector3 position = failPanel.GetComponent<RectTransform>().anchoredPosition3D;
                    Vector3 newPosition = new Vector3(position.x, 0f - bannerHeightMinus, position.z);
                    failPanel.GetComponent<RectTransform>().anchoredPosition3D = newPosition;
                }

            }

            float scaleVal = 0f;
            GUITween.ScaleFrom(failPanel, GUITween.Hash("scale", new Vector3(scaleVal, scaleVal, scaleVal), "time", 0.5f,
            "easetype", GUITween.EaseType.spring));

            //Disable GameObjects
            for (int i = 0; i < disableOnComplete.Length; i++)
            {

                disableOnComplete[i].SetActive(false);
            }

            //Set Best Score
            if(currentScore >= PlayerPrefs.GetInt("" + levelName + "" + levelNumber + "BestScore", 0))
            {
                PlayerPrefs.SetInt("" + levelName + "" + levelNumber + "BestScore", currentScore);
            }

            //Show Score

            Text ScoreText = failPanel.transform.GetChild(1).GetChild(0).gameObject.GetComponent<Text>();
            ScoreText.text = "" + currentScore;

            Text bestScoreText = failPanel.transform.GetChild(2).GetChild(0).gameObject.GetComponent<Text>();
            bestScoreText.text = "" + PlayerPrefs.GetInt("" + levelName + "" + levelNumber + "BestScore", 0);

            // The current price is shown and then doubled, so each failure doubles the next one:
            // 1, 2, 4, 8 and so on.
            Text saveMePriceText = failPanel.transform.GetChild(3).GetChild(1).GetChild(1).gameObject.GetComponent<Text>();
            saveMePriceText.text = "" + saveMePrice;
            saveMePrice = saveMePrice * 2;

            Text skipLevelPriceText = failPanel.transform.GetChild(10).GetChild(1).GetChild(1).gameObject.GetComponent<Text>();
            // Shows the price from the last call to CheckAndEnableSkipLevelButton, which Start
            // queues at 3 s; the call two lines down may change the price but not this text.
            skipLevelPriceText.text = "" + skipLevelPrice;

            // The heart counts are refreshed before both affordability checks read TotalLives.
            GetHeartAndStars();
            CheckAndEnableSaveMeButton();
            CheckAndEnableSkipLevelButton();

            // Fail ads follow the same rule as win ads but with no review branch.
            if (PlayerPrefs.GetInt("AdsRemoved", 0) == 0)
            {
                Invoke("ShowFailAds" , 0.5f);

                if(AllAdsManager.videoAd != null)
                    Invoke("ShowVideoAdDialogBox" , 1f);
            }
                //Analytics
            Analytics.CustomEvent("levelFailed" + levelName + "" + levelNumber + "" + platform);
        }

        else
        {
            Debug.Log("fail panel already active");
        }
    }

    void ShowFailAds()
    {
        AllAdsManager.ShowInterstitial();
    }

    /// <summary>
    /// The price compared is saveMePrice / 2, the amount shown on the fail panel.
    /// </summary>
    public void CheckAndEnableSaveMeButton()
    {
        GameObject save_img = failPanel.transform.GetChild(3).GetChild(1).gameObject;
        int totalLives = PlayerPrefs.GetInt("TotalLives", 10);

        if (totalLives >= (saveMePrice / 2))
        {
            //enable button
            GameObject coin_img = save_img.transform.GetChild(0).gameObject;
            GameObject price_text = save_img.transform.GetChild(1).gameObject;

            save_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            coin_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            price_text.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);

            // Affordable buttons are fully opaque with their EventTrigger on; otherwise they are
            // drawn at half alpha and the trigger is off, so presses do nothing.
            save_img.GetComponent<EventTrigger>().enabled = true;
        }

        else
        {
            GameObject coin_img = save_img.transform.GetChild(0).gameObject;
            GameObject price_text = save_img.transform.GetChild(1).gameObject;

            save_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            coin_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            price_text.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0.5f);

            save_img.GetComponent<EventTrigger>().enabled = false;
        }
    }

    public void CheckAndEnableSkipLevelButton()
    {
        // Example: level 10 costs 25 + 9 * 5 = 70 and level 24 costs 140. Levels 25 to 30 step by
        // 10 from 150 to 200, and any higher number keeps the previous price.
        if (levelNumber <= 24)                   // its 1 - 24...!
            skipLevelPrice = 25 + ((levelNumber - 1) * 5);

        else
        {
            switch (levelNumber)
            {
                case 25: skipLevelPrice = 150; break;
                case 26: skipLevelPrice = 160; break;
                case 27: skipLevelPrice = 170; break;
                case 28: skipLevelPrice = 180; break;
                case 29: skipLevelPrice = 190; break;
                case 30: skipLevelPrice = 200; break;
            }
        }


        GameObject skip_img = failPanel.transform.GetChild(10).GetChild(1).gameObject;
        int totalLives = PlayerPrefs.GetInt("TotalLives", 10);

        // Same enable/disable rule as the save-me button, against the full skip price.
        if (totalLives >= skipLevelPrice)
        {
            //enable button
            GameObject coin_img = skip_img.transform.GetChild(0).gameObject;
            GameObject price_text = skip_img.transform.GetChild(1).gameObject;

            skip_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            coin_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
            price_text.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1f);

            skip_img.GetComponent<EventTrigger>().enabled = true;
        }

        else
        {
            GameObject coin_img = skip_img.transform.GetChild(0).gameObject;
            GameObject price_text = skip_img.transform.GetChild(1).gameObject;

            skip_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            coin_img.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
            price_text.GetComponent<Text>().color = new Color(1f, 1f, 1f, 0.5f);

            skip_img.GetComponent<EventTrigger>().enabled = false;
        }
    }

    /// <summary>
    /// The entries call the pressed handler on pointer down and the released handler on pointer up,
    /// matching how the other buttons are wired.
    /// </summary>
    void AddClickListenersOnSkipLevelButton()
    {
        GameObject skip_img = failPanel.transform.GetChild(10).GetChild(1).gameObject;
        EventTrigger trigger = skip_img.GetComponent<EventTrigger>();
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerDown;
        entry.callback.AddListener((eventData) => { FailSkipLevelClicked(); });
        trigger.triggers.Add(entry);

        EventTrigger.Entry entry2 = new EventTrigger.Entry();
        entry2.eventID = EventTriggerType.PointerUp;
        entry2.callback.AddListener((eventData) => { FailSkipLevelReleased(); });
        trigger.triggers.Add(entry2);
    }

    /// <summary>
    /// Takes the respawn snapshot: stars, trophies and score at this moment. Lives and the lasting
    /// totals are not part of it.
    /// </summary>
    public void CheckPointReached()
    {
        checkPointsCompleted++;
        starsOnCheckPoint = PlayerPrefs.GetInt("CurrentStars", 0);
        trophyOnCheckPoint = PlayerPrefs.GetInt("CurrentTrophies", 0);

        scoreOnCheckPoint = currentScore;

    }

    /// <summary>
    /// Any count above 1 uses the second checkpoint.
    /// </summary>
    public void StartFromLastCheckPoint()
    {
        if (checkPointsCompleted == 0)
        {
            PutPlayerOnStart();
        }

        else if (checkPointsCompleted == 1)
        {
            PutPlayerOnFirstCheckPoint();
        }

        else
        {
            PutPlayerOnSecondCheckPoint();
        }
    }

    /// <summary>
    /// Places the player 1.5 units right of and 0.5 units above "Start_Marker" with z 0, restores
    /// the snapshot, then resets the player and the level objects.
    /// </summary>
    void PutPlayerOnStart()
    {
        GameObject findStartMarkerAgain = GameObject.Find("Start_Marker");
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        playerObject.transform.position = new Vector3(findStartMarkerAgain.transform.position.x + 1.5f, findStartMarkerAgain.transform.position.y + 0.5f, 0);

        // Only the per-run counts and score are restored; CurrentLives is left unchanged.
        PlayerPrefs.SetInt("CurrentStars", starsOnCheckPoint);
        PlayerPrefs.SetInt("CurrentTrophies", trophyOnCheckPoint);

        currentScore = scoreOnCheckPoint;

        ChangeLifeTrophyStar();
        RebornThePlayer(playerObject);


    }

    /// <summary>
    /// Searches "Environment" again for children named exactly "Checkpoint(Clone)"; at least two
    /// must exist, and only the first two found are compared.
    /// </summary>
    void PutPlayerOnFirstCheckPoint()
    {
        GameObject checkPoint = null;

        List<GameObject> checkPointsList = new List<GameObject>();
        GameObject environment = GameObject.Find("Environment");
        for (int i = 0; i < environment.transform.childCount; i++)
        {
            GameObject eItem = environment.transform.GetChild(i).gameObject;

            if (eItem.name == "Checkpoint(Clone)")
            {
                checkPointsList.Add(eItem);
            }

        }

        float xPos1 = checkPointsList[0].transform.position.x;
        float xPos2 = checkPointsList[1].transform.position.x;

        // The smaller x is the first checkpoint; PutPlayerOnSecondCheckPoint takes the larger one.
        if (xPos1 > xPos2)
        {
            checkPoint = checkPointsList[1];
        }

        else
        {
            checkPoint = checkPointsList[0];
        }


        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        // Same offset as the start respawn: 1.5 units right and 0.5 units up.
        playerObject.transform.position = new Vector3(checkPoint.transform.position.x + 1.5f, checkPoint.transform.position.y + 0.5f, 0);

        PlayerPrefs.SetInt("CurrentStars", starsOnCheckPoint);
        PlayerPrefs.SetInt("CurrentTrophies", trophyOnCheckPoint);

        currentScore = scoreOnCheckPoint;


        ChangeLifeTrophyStar();
        RebornThePlayer(playerObject);

    }

    /// <summary>
    /// Same search and placement as the first checkpoint, but the checkpoint with the larger x is
    /// chosen.
    /// </summary>
    void PutPlayerOnSecondCheckPoint()
    {
        GameObject checkPoint = null;

        List<GameObject> checkPointsList = new List<GameObject>();
        GameObject environment = GameObject.Find("Environment");
        for (int i = 0; i < environment.transform.childCount; i++)
        {
            GameObject eItem = environment.transform.GetChild(i).gameObject;

            if (eItem.name == "Checkpoint(Clone)")
            {
                checkPointsList.Add(eItem);
            }

        }

        float xPos1 = checkPointsList[0].transform.position.x;
        float xPos2 = checkPointsList[1].transform.position.x;

        if (xPos1 > xPos2)
        {
            checkPoint = checkPointsList[0];
        }

        else
        {
            checkPoint = checkPointsList[1];
        }

        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        playerObject.transform.position = new Vector3(checkPoint.transform.position.x + 1.5f, checkPoint.transform.position.y + 0.5f, 0);

        PlayerPrefs.SetInt("CurrentStars", starsOnCheckPoint);
        PlayerPrefs.SetInt("CurrentTrophies", trophyOnCheckPoint);

        currentScore = scoreOnCheckPoint;


        ChangeLifeTrophyStar();
        RebornThePlayer(playerObject);
    }

    /// <summary>
    /// Resets the player for another attempt: no velocity, Movement's run flags cleared, the
    /// tap-to-start text shown, the "Reborn" animation triggered and the collider turned back on.
    /// </summary>
    void RebornThePlayer(GameObject me)
    {
        SoundManager.PlayRebornSound();

        me.GetComponent<Rigidbody2D>().velocity = Vector3.zero;

        // SkaterScript is switched off and then on again within this call, around the state reset.
        me.GetComponent<SkaterScript>().enabled = false;
        Movement.isStarted = false;
        Movement.isDead = false;

        //set Tap To Start Text Enable
        me.GetComponent<SkaterScript>().tapToStartText.SetActive(true);
        me.GetComponent<Animator>().SetTrigger("Reborn");
        me.GetComponent<BoxCollider2D>().enabled = true;
        me.GetComponent<SkaterScript>().enabled = true;

        // Collectibles and cars are reset so the replayed stretch can be collected again; this
        // ties in with the restored star and trophy counts.
        EnableAllEnvironmentObjects();

        //Destroy GUITween before setting transform else it will repostion this transform ...! 

        if (me.GetComponent<GUITween>() != null)
            Destroy(me.GetComponent<GUITween>());

        me.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

        //if move button or jump button is still scaled down (0.3) then make it normal..!

        if (me.GetComponent<Movement>().moveBtn.transform.localScale.x == 0.3f)
        {
            me.GetComponent<Movement>().MoveButtonReleased();

        }
        if (me.GetComponent<Movement>().jumpBtn.transform.localScale.x == 0.3f)
        {
            me.GetComponent<Movement>().JumpButtonReleased();
        }

    }



    /// <summary>
    /// Children are matched by name prefix: "Star" resets a StarScript, "Trophy" a TrophyScript and
    /// "Car" a CarScript. Each matching child must carry that component.
    /// </summary>
    void EnableAllEnvironmentObjects()
    {
        GameObject environment = GameObject.Find("Environment");
        for (int i = 0; i < environment.transform.childCount; i++)
        {
            GameObject eItem = environment.transform.GetChild(i).gameObject;

            string name = eItem.name;

            if (name.StartsWith("Star"))
            {
                GameObject star = environment.transform.GetChild(i).gameObject;
                star.GetComponent<StarScript>().EnableMeForCheckPoint();

            }

            if (name.StartsWith("Trophy"))
            {
                GameObject trophy = environment.transform.GetChild(i).gameObject;
                trophy.GetComponent<TrophyScript>().EnableMeForCheckPoint();
            }

            if (name.StartsWith("Car"))
            {
                GameObject car = environment.transform.GetChild(i).gameObject;
                car.GetComponent<CarScript>().RebornCar();
            }



        }

    }

    /// <summary>
    /// Refreshes the lasting heart and star totals on both the fail and complete panels, with
    /// defaults of 10 hearts and 0 stars.
    /// </summary>
    public void GetHeartAndStars()
    {
        Text heartsText = failPanel.transform.GetChild(8).GetChild(1).gameObject.GetComponent<Text>();
        heartsText.text = "" + PlayerPrefs.GetInt("TotalLives", 10);

        Text starsText = failPanel.transform.GetChild(9).GetChild(1).gameObject.GetComponent<Text>();
        starsText.text = "" + PlayerPrefs.GetInt("TotalStars", 0);

        Text heartsText2 = completePanel.transform.GetChild(11).GetChild(1).gameObject.GetComponent<Text>();
        heartsText2.text = "" + PlayerPrefs.GetInt("TotalLives", 10);

        Text starsText2 = completePanel.transform.GetChild(12).GetChild(1).gameObject.GetComponent<Text>();
        starsText2.text = "" + PlayerPrefs.GetInt("TotalStars", 0);


    }

    public void ShowHeartShop()
    {
        ShopManager.ShowHeartShop();
        SoundManager.PlayButtonClickSound();

    }

    /// <summary>
    /// Runs when the free-gift dialog button is pressed.
    /// </summary>
    void VideoAdDialogOKButton()
    {
        AllAdsManager.ShowVideo();
    }
}
