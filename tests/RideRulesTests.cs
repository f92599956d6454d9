/*
 * Checks the numbers a ride obeys by playing real levels: the speed floor and cap, the last life,
 * save-me and skip prices, unlock keys, all-stars bands, the once-per-level reward, achievements
 * and the review prompt. Levels open either through the menus with RideTests.Level1 or by scene
 * name with Level, and they end with the shared Win or Fail. PlayerPrefs values set between
 * opening and ending a level are the inputs the end-of-level code reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The rules a ride rests on: speeds, lives, prices, unlocks and rewards.</summary>
public class RideRulesTests
{
    static Transform Rider { get { return RideTests.Rider; } }

    /// <summary>Opens a level as the game names it and lets its first half second run.</summary>
    static void Level(string scene)
    {
        // Agreeing to data sharing dismisses the consent panel that a fresh start shows, before
        // the level is opened by scene name.
        Game.Start();
        Game.Do("call AdsManager AgreeToShareData", "edit " + scene, "play", "wait 0.6");
    }

    /// <summary>Rides into the end point.</summary>
    static void Win() { Game.Do("move Skater 81 -1", "tap", "wait 1.5"); }

    /// <summary>Slams into the drum on the last life: the fail panel opens.</summary>
    static void Fail()
    {
        // With one life left, this slam at x 19 is the last one, so it opens the fail panel
        // instead of respawning the rider.
        PlayerPrefs.SetInt("CurrentLives", 1);
        Game.Do("move Skater 19 -0.2", "tap", "wait 0.5");
    }

    [Theory]
    [InlineData(0, 4, 5)]
    [InlineData(1, 8, 9)]
    [InlineData(4, 15, 16)]
    public void Ride_SpeedIsKeptWithin4And15_ARailHoldsTheEntrySpeedPlusOne(int pushes, float speed, float railSpeed)
    {
        RideTests.Level1();
        Game.Do("tap");
        // The rows fit a floor of 4 plus 4 per push, capped at 15: four pushes would reach 20. The
        // key is held for pushes*0.5-0.3 s, which is 0.2 s for one push.
        if (pushes > 0) Game.Do("key down right", "wait " + (pushes * 0.5f - 0.3f), "key up right");
        Game.Do("wait 0.1");
        Assert.Equal(speed, RideTests.Speed.x);
        // Placing the rider at x 52 puts it on a rail.
        Game.Do("move Skater 52 0", "wait 0.2");
        Assert.Equal(railSpeed, RideTests.Speed.x);
    }

    [Fact]
    public void Slam_AfterBothCheckpointsBackAtTheSecond_TheLastLifeIsNotSpentAndFailsTheLevel()
    {
        RideTests.Level1();
        // After the rider passes x 25 and x 45, the respawn lands at 46.5, so the later checkpoint
        // is the one kept.
        Game.Do("move Skater 25 -0.2", "wait 0.1", "move Skater 45 -2.2", "tap", "wait 2");
        Assert.Equal(46.5f, Rider.position.x, 2);
        // From 3 lives, the three slams leave 2, then 1, and the third one fails the level with 1
        // life still left.
        Game.Do("tap", "wait 2", "tap", "wait 2");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLives"));
        Assert.True(Movement.isDead);
        Assert.NotNull(GameObject.Find("Fail Panel"));
    }

    [Fact]
    public void LevelFailed_SaveMeShowsAndCharges1Then2Then4()
    {
        RideTests.Level1();
        PlayerPrefs.SetInt("TotalLives", 30);
        int hearts = 30;
        // Hearts go 30, 29, 27, 23: each save in the same level doubles the next price.
        foreach (int price in new[] { 1, 2, 4 })
        {
            Fail();
            Assert.Equal("" + price, Game.Find<Text>("Save Me Price").text);
            Game.Do("press Save Me Button");
            Assert.Equal(hearts -= price, PlayerPrefs.GetInt("TotalLives"));
        }
    }

    [Theory]
    [InlineData(0, false, false)]
    [InlineData(24, true, false)]
    [InlineData(25, true, true)]
    public void LevelFailed_SaveMeAndSkipStaySwitchedOffWithoutTheHearts(int hearts, bool saveMe, bool skip)
    {
        RideTests.Level1();
        PlayerPrefs.SetInt("TotalLives", hearts);
        Fail();
        Assert.Equal(saveMe, Game.Find<EventTrigger>("Save Me Button").enabled);
        Assert.Equal(skip ? 1f : 0.5f, Game.Find<Image>("Skip Level Button").color.a);
        Game.Do("press Skip Level Button");
        Assert.Equal(skip ? "City_Level_2" : "City_Level_1", SceneManager.GetActiveScene().name);
        // A bought skip leaves 25 - 25 = 0 hearts; a refused one stays on level 1 and leaves the
        // hearts untouched.
        Assert.Equal(skip ? 0 : hearts, PlayerPrefs.GetInt("TotalLives"));
    }

    /// <summary>
    /// Up to level 24 the price is 25 + 5 × (level - 1), so level 24 costs 140; levels 25 and 30
    /// cost 150 and 200.
    /// </summary>
    [Theory]
    [InlineData("City_Level_1", 25, "City_Level_2")]
    [InlineData("City_Level_24", 140, "City_Level_25")]
    [InlineData("City_Level_25", 150, "City_Level_26")]
    [InlineData("City_Level_30", 200, "Forest_Level_Select")]
    [InlineData("Desert_Level_30", 200, "Start")]
    public void LevelFailed_SkipCosts25Plus5PerLevel_Then150To200(string scene, int price, string next)
    {
        Level(scene);
        PlayerPrefs.SetInt("TotalLives", 300);
        Game.Do("wait 2.5");
        Fail();
        Assert.Equal("" + price, Game.Find<Text>("Skip Level Price").text);
        Game.Do("press Skip Level Button");
        Assert.Equal(300 - price, PlayerPrefs.GetInt("TotalLives"));
        Assert.Equal(next, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("City_Level_1", "City2Unlocked")]
    [InlineData("City_Level_30", "IsForestUnlocked")]
    [InlineData("Forest_Level_30", "IsDesertUnlocked")]
    public void LevelComplete_UnlocksTheNextLevel_AfterLevel30TheNextWorld(string scene, string key)
    {
        Level(scene);
        Win();
        Assert.Equal(1, PlayerPrefs.GetInt(key));
    }

    /// <summary>
    /// Level 5 earns the flag with 15 stars but level 6 does not, so the star count needed steps up
    /// between them.
    /// </summary>
    [Theory]
    [InlineData(5, 15, 1)]
    [InlineData(6, 15, 0)]
    [InlineData(10, 20, 1)]
    [InlineData(11, 25, 1)]
    [InlineData(16, 30, 1)]
    [InlineData(21, 40, 1)]
    [InlineData(26, 50, 1)]
    [InlineData(30, 51, 0)]
    public void LevelComplete_AllStarsNeedsTheStarsOfTheLevelsBand(int level, int stars, int allStars)
    {
        Level("City_Level_" + level);
        PlayerPrefs.SetInt("CurrentStars", stars);
        Win();
        Assert.Equal(allStars, PlayerPrefs.GetInt("City" + level + "AllStars"));
        Assert.Equal(allStars, PlayerPrefs.GetInt("CurrentAllStars"));
    }

    [Fact]
    public void LevelComplete_EachRewardIsGivenOncePerLevel()
    {
        RideTests.Level1();
        Win();
        Game.Do("wait 3.5", "call Main Camera EndRestartReleased", "wait 0.6");
        Win();
        Game.Do("wait 3.5");
        // The 10 starting hearts plus one reward make 11; the second win adds none.
        Assert.Equal(11, PlayerPrefs.GetInt("TotalLives"));
    }

    [Theory]
    [InlineData(3, null, "Review Us.!")]
    [InlineData(5, "achievement_level_5: 100", "Free Gift")]
    [InlineData(30, "achievement_level_30: 100", "Review Us.!")]
    public void LevelComplete_AchievementEvery5Levels_ReviewAskedEveryThirdLevel(int level, string achievement, string dialog)
    {
        Level("City_Level_" + level);
        Win();
        // Level achievements are reported at 100 on multiples of 5; the review prompt shows on
        // levels 3 and 30.
        if (achievement != null) Assert.Contains(achievement, UnityEngine.Social.Reported);
        else Assert.DoesNotContain(UnityEngine.Social.Reported, r => r.StartsWith("achievement"));
        Assert.Equal(dialog, Game.Find<Text>("Title").text);
    }
}
