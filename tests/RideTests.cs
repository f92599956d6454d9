/*
 * Plays city level 1, reached through the start and select screens, and checks landing, pushing,
 * tricks, slopes, rails, pickups, slams and respawns. It also covers the win and fail panels,
 * pause and the endless segment generator. Level1 and the Rider, Speed and Play lookups are shared
 * with RideRulesTests. Each lookup searches the scene on every read, so values read after a
 * respawn or a scene load come from the current objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The play screen: ride, collect, slam, win, fail, pause and the endless segments.</summary>
public class RideTests
{
    /// <summary>From the start screen to level 1 of the city, as a player taps there.</summary>
    internal static void Level1()
    {
        Game.Start();
        // The calls go from the start screen to the world select, then to the level select,
        // followed by the same 0.6 s wait that Level in RideRulesTests uses.
        Game.Do("call Main Camera PlayButtonReleased", "call Main Camera LoadCityLevel", "press 1", "wait 0.6");
    }

    internal static Transform Rider { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

    internal static Vector2 Speed { get { return Rider.GetComponent<Rigidbody2D>().velocity; } }

    internal static MainCamPlayScreen Play { get { return Camera.main.GetComponent<MainCamPlayScreen>(); } }

    /// <summary>
    /// GameObject.Find skips inactive objects, so a hidden panel or button counts as not shown.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    [Fact]
    public void Ride_RiderLandsAndWaitsForATap_PushAndJumpWithATrick_CameraAndBarFollow()
    {
        Level1();
        // Dropped at x 31, the rider lands at y -0.225 and does not move forward before any tap.
        Game.Do("move Skater 31 3", "wait 1");
        Assert.Equal(31f, Rider.position.x);
        Assert.Equal(-0.225f, Rider.position.y, 3);
        float bar = Game.Find<Transform>("Face Marker").localPosition.x;

        // One push after the tap gives a speed of 8, matching the speed rules test.
        Game.Do("tap", "key down right", "key up right", "wait 0.1");
        Assert.Equal(8f, Speed.x);
        Game.Do("key down up", "key up up");
        Assert.True(Speed.y > 0);
        Assert.True(Shown("OLLIE") || Shown("SHOVE IT") || Shown("KICK FLIP"));
        Game.Do("wait 1");
        // The trick scores 300 whichever of the three trick names shows.
        Assert.Equal(300, Play.currentScore);
        // The camera keeps 5.33 units ahead of the rider.
        Assert.Equal(Rider.position.x + 5.33f, Camera.main.transform.position.x, 3);
        Assert.True(Game.Find<Transform>("Face Marker").localPosition.x > bar);
    }

    [Fact]
    public void Ride_SlopesTurnTheRider_RailsSlide_CarsDriveAtIt_BusesCarryIt()
    {
        Level1();
        Game.Do("move Skater 33 -0.2", "tap", "wait 0.7");
        // On the slope at x 33 the rider tilts to 332.8 degrees, and it levels back to 0 once it
        // is off the slope.
        Assert.Equal(332.8f, (Rider.localEulerAngles.z + 360) % 360, 1);
        Game.Do("wait 1");
        Assert.Equal(0f, Rider.localEulerAngles.z);

        Game.Do("move Skater 52 0", "wait 0.8");
        Assert.True(Rider.GetComponent<Movement>().m_IsOnRail);
        Assert.True(Shown("Shine"));
        // The rail slide shows the Shine effect and brings the score to 500, and a spawned car is
        // already left of x 64.
        Assert.Equal(500, Play.currentScore);
        Transform car = Game.Find<Transform>("Car(Clone)");
        Assert.True(car.position.x < 64);

        Game.Do("move Skater 76 2.5", "wait 0.3");
        // Placed at x 76, the rider stays at this height, carried by the bus.
        Assert.Equal(1.925f + 0.1f, Rider.position.y, 3);
    }

    [Fact]
    public void Collect_AStarAdds500AndCounts_ATrophyAdds1000AndCountsOncePerLevel()
    {
        Level1();
        Game.Do("wait 1.5", "move Skater 11 -0.2", "tap", "wait 1.7");
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentStars"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalStars"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentTrophies"));
        Assert.Equal("X 2", Game.Find<Text>("Stars Text").text);
        // Two stars at 500 each and the trophy at 1000 make 2000.
        Assert.Equal(2000, Play.currentScore);
        Assert.Equal(1, PlayerPrefs.GetInt("CityWonTrophies"));

        // The drum slams the rider back to the start; the trophy, taken again, counts once.
        Game.Do("wait 2.5", "move Skater 16 -0.2", "tap", "wait 0.5");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentTrophies"));
        Assert.Equal(1, PlayerPrefs.GetInt("CityWonTrophies"));
    }

    [Fact]
    public void Slam_BeforeACheckpointBackToTheStart_AfterItBackThereWithItsCounts()
    {
        Level1();
        Game.Do("move Skater 19 -0.2", "tap", "wait 0.5");
        // A slam before any checkpoint takes 3 lives down to 2. After a second it puts the rider
        // back at the start, x -4.94, stopped until the next tap.
        Assert.True(Movement.isDead);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLives"));
        Game.Do("wait 1");
        Assert.Equal(-4.94f, Rider.position.x, 2);
        Assert.Equal("X 2", Game.Find<Text>("Lives Text").text);
        Assert.False(Movement.isStarted || Movement.isDead);

        Game.Do("move Skater 11 -0.2", "tap", "wait 1.7", "move Skater 24 -0.2", "wait 1.5");
        // Passing the checkpoint after the star pickups at x 11 and then slamming again leaves 1
        // life. The rider respawns at 26.5, with the score and star count held at their checkpoint
        // values, 2000 and 2.
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLives"));
        Game.Do("wait 1");
        Assert.Equal(26.5f, Rider.position.x, 2);
        Assert.Equal(2000, Play.currentScore);
        Assert.Equal("X 2", Game.Find<Text>("Stars Text").text);
        Assert.True(Game.Find<SpriteRenderer>("Star(Clone)").enabled);
    }

    [Fact]
    public void LevelComplete_WinPanelBestScoreNextLevelAndReward_NextLoadsIt()
    {
        Level1();
        Game.Do("move Skater 76 2.5", "tap", "wait 0.3", "key down up", "key up up", "wait 1.5");
        Assert.True(Shown("Complete Panel"));
        // Landing on the bus and jumping earns one 300 trick before the end point. After 4 s, the
        // reward takes hearts to 10 + 1 = 11, and the leaderboard gets TotalStars, which is 0
        // here.
        Assert.Equal("300", Game.Find<Text>("Win Score").text);
        Assert.Equal(300, PlayerPrefs.GetInt("City1BestScore"));
        Game.Do("wait 4");
        Assert.Equal(1, PlayerPrefs.GetInt("City2Unlocked"));
        Assert.Equal(2, PlayerPrefs.GetInt("CityCurrentLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("City1NoSlam"));
        Assert.Equal(11, PlayerPrefs.GetInt("TotalLives"));
        Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.ShownCount);
        Assert.Contains("superstar_leaderboard: 0", UnityEngine.Social.Reported);

        Game.Do("call Main Camera EndNextReleased");
        Assert.Equal("City_Level_2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelComplete_NextOnTheLastCityLevelOpensTheForestSelect()
    {
        Game.Start();
        // Unlocking levels 2 to 30 and setting the current level lets button 30 on the select
        // screen open the last city level.
        for (int level = 2; level <= 30; level++) PlayerPrefs.SetInt("City" + level + "Unlocked", 1);
        PlayerPrefs.SetInt("CityCurrentLevel", 30);
        Game.Do("call Main Camera PlayButtonReleased", "call Main Camera LoadCityLevel", "press 30", "wait 0.6");
        Game.Do("move Skater 81 -1", "tap", "wait 1.5", "call Main Camera EndNextReleased");
        Assert.Equal("Forest_Level_Select", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LevelFailed_SaveMePutsTheRiderBackForItsPrice_SkipPaysAndLoadsTheNextLevel()
    {
        Level1();
        PlayerPrefs.SetInt("TotalLives", 30);
        // Three slams at x 19 from 3 lives fail the level; save-me costs 1 the first time and skip
        // costs 25 on level 1.
        for (int i = 0; i < 3; i++) Game.Do("move Skater 19 -0.2", "tap", "wait 1.5");
        Assert.True(Shown("Fail Panel"));
        Assert.Equal("1", Game.Find<Text>("Save Me Price").text);
        Assert.Equal("25", Game.Find<Text>("Skip Level Price").text);

        Game.Do("press Save Me Button");
        Assert.False(Shown("Fail Panel"));
        Assert.Equal(-4.94f, Rider.position.x, 2);
        Assert.Equal(29, PlayerPrefs.GetInt("TotalLives"));

        Game.Do("move Skater 19 -0.2", "tap", "wait 1.5", "press Skip Level Button");
        // After save-me took the hearts from 30 to 29, the skip takes 25 more, leaving 4, and
        // unlocks level 2.
        Assert.Equal(4, PlayerPrefs.GetInt("TotalLives"));
        Assert.Equal(1, PlayerPrefs.GetInt("City2Unlocked"));
        Assert.Equal("City_Level_2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Pause_StopsTimeAndHidesTheButtons_ResumeBringsThemBack_HomeLeavesWithTimeRunning()
    {
        Level1();
        Game.Do("tap", "wait 0.5", "call Main Camera PauseButton");
        float x = Rider.position.x;
        Game.Do("wait 1");
        // The rider does not move during a second of pause.
        Assert.Equal(x, Rider.position.x);
        Assert.True(Shown("Pause Panel") && !Shown("Move") && !Shown("Jump") && !Shown("Pause"));

        Game.Do("call Main Camera PausePanelResumeButtonClicked", "call Main Camera PausePanelResumeButtonReleased", "wait 0.6");
        Assert.True(!Shown("Pause Panel") && Shown("Move") && Shown("Jump") && Shown("Pause"));
        Assert.True(Rider.position.x > x);

        Game.Do("call Main Camera PauseButton", "call Main Camera PausePanelHomeReleased");
        Assert.Equal("Start", SceneManager.GetActiveScene().name);
        // Going home from the pause panel leaves the time scale at 1, so the start screen does not
        // stay frozen.
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData("EASY", "Easy Segment(Clone)", 20)]
    [InlineData("MEDIUM", "Medium Segment(Clone)", 21)]
    [InlineData("HARD", "Hard Segment(Clone)", 22)]
    public void EndlessSegments_APassedSegmentIsFollowedByOneOfTheCurrentDifficulty(string status, string made, float x)
    {
        Level1();
        // Moving the first segment to (-10, -20) counts as passing it. The segment is removed, and
        // the generator's lastSegment becomes a new clone of the set difficulty, placed at the
        // row's x and at y -3.
        Game.Do("set Main Camera curStatus " + status, "move Segment -10 -20", "tap", "wait 0.1");
        Assert.Null(GameObject.Find("Segment"));
        GameObject last = Camera.main.GetComponent<ObstacleGenerator>().lastSegment;
        Assert.Equal(made, last.name);
        Assert.Equal(new Vector3(x, -3, 0), last.transform.position);
    }
}
