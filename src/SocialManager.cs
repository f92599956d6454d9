/*
 * Keeps a single social-service instance, activates Google Play Games as Unity's Social platform
 * and signs the player in at start. Achievements, leaderboard scores and the built-in UIs all go
 * through Unity's Social API.
 */
using UnityEngine;
using GooglePlayGames;

public class SocialManager : MonoBehaviour {

    public static SocialManager Instance;

    public string[] iOSLeaderboards;
    public string[] androidLeaderboards;

    public string[] iOSAchievements;
    public string[] androidAchievements;

    bool isLoggedIn = false;

    void Awake()
    {
        // The first instance wins; any later copy destroys its whole GameObject.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        PlayGamesPlatform.Activate();

        InitializeGameCenter();
    }

    public void InitializeGameCenter()
    {
        Social.localUser.Authenticate((bool success) => {
            // Set asynchronously when authentication answers, so score reports made before then
            // are skipped.
            isLoggedIn = success;
        });
    }


    public void UnloackAchievement(int achievemnetIndexFromThisArray)
    {
        // Always reads the Android list, and an index outside it throws. A progress of 100 marks
        // the achievement complete.
        string achievementID = androidAchievements[achievemnetIndexFromThisArray];

        Social.ReportProgress(achievementID, 100.0, (bool success) => {
            Debug.Log(success ? "achievement unlocked." : "achievement not unlocked.");
        });
    }

    public void ShowAchievemnetsUI()
    {
        Social.ShowAchievementsUI();
    }

    public void ReportScorToLeaderboard(string leaderboardID, long scoreToReport)
    {
        if (isLoggedIn)
        {
            Social.ReportScore(scoreToReport, leaderboardID, (bool success) => {
                Debug.Log(success ? "score posted." : "score not posted.");
            });
        }
    }

    public void ShowLeaderBoardsUI()
    {
        Social.ShowLeaderboardUI();
    }
}
