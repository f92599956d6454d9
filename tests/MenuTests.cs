/*
 * Plays the menus from the start screen with host commands and direct handler calls. The tests
 * check the active scene, the screen text, the ad count, the social screens that were opened, the
 * log of played clips and the UI built from saved values. Game.Start resets everything before each
 * test. Values written to PlayerPrefs after that are read when the next scene loads or when a
 * handler runs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The menus, each played from the start screen with the handlers its buttons call.</summary>
public class MenuTests
{
    static string Scene() { return SceneManager.GetActiveScene().name; }

    static Transform At(string name) { return Program.Find(name).transform; }

    /// <summary>
    /// The sound manager's AudioSource keeps a list, played, of the clips it was asked to play; the
    /// sound test reads that list.
    /// </summary>
    static AudioSource Sound() { return GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>(); }

    [Fact]
    public void StartScreen_FreeGiftVideoGivesTwoHearts_LeaderboardOpens_PlayOpensWorldSelect()
    {
        Game.Start();
        // The Free Gift dialog appears only after data sharing is agreed and 0.6 s have passed.
        Assert.DoesNotContain("Dialog: Free Gift", Game.Screen());
        Game.Do("call AdsManager AgreeToShareData", "wait 0.6");
        Assert.Contains("Dialog: Free Gift", Game.Screen());
        Assert.Equal(0.3f, At("Free Heart").localScale.x);

        // The ad plays only on release after a click, and 2.5 s later one ad has been shown and
        // Hearts reads 12.
        Game.Do("call DialogBox OKClicked", "call DialogBox OKReleased", "wait 2.5");
        Assert.Equal(1, AdColony.Ads.ShownCount);
        Assert.Equal("12", Game.Find<Text>("Hearts").text);

        Game.Do("call Main Camera LeaderboardButtonClicked", "call Main Camera LeaderboardButtonReleased");
        Assert.Equal("leaderboard", Social.Opened.Last());
        Game.Do("call Main Camera PlayButtonClicked", "call Main Camera PlayButtonReleased");
        Assert.Equal("World_Select", Scene());
    }

    [Fact]
    public void WorldSelect_NextSlidesAndLocksTheButtons_ALockedForestStays_CityOpensItsLevels()
    {
        Game.Start();
        // Saved before the world select loads, so the City card shows "5 / 30".
        PlayerPrefs.SetInt("CityCurrentLevel", 5);
        Game.Do("call Main Camera PlayButtonReleased");
        Assert.StartsWith("LEVELS       : 5 / 30", Game.Find<Text>("City Stats").text);

        // The background changes at once, but Next stays disabled until the 0.6 s slide has ended.
        Game.Do("call Main Camera NextButtonClicked", "call Main Camera NextButtonReleased");
        Assert.False(Game.Find<Button>("Next").interactable);
        Assert.Equal("Forest Background", Game.Find<SpriteRenderer>("Background").sprite.name);
        Game.Do("wait 0.6");
        Assert.True(Game.Find<Button>("Next").interactable);
        Assert.Equal(0, At("Forest").localPosition.x, 0.01f);

        Game.Do("call Main Camera LoadForestLevel");
        Assert.Equal("World_Select", Scene());
        // The forest is locked, so its card does nothing. With Forest centred, the first City tap
        // slides back to City, and the second tap, made after the slide, opens City's level
        // select.
        Game.Do("call Main Camera LoadCityLevel", "wait 0.6", "call Main Camera LoadCityLevel");
        Assert.Equal("City_Level_Select", Scene());
    }

    [Fact]
    public void LevelSelect_ALockedTileStays_PagesSlide_AForestTileOpensItsForestLevel()
    {
        Game.Start();
        PlayerPrefs.SetInt("IsForestUnlocked", 1);
        PlayerPrefs.SetInt("Forest2Unlocked", 1);
        Game.Do("call Main Camera PlayButtonReleased", "call Main Camera NextButtonReleased", "wait 0.6", "call Main Camera LoadForestLevel");
        Assert.Equal("Forest_Level_Select", Scene());

        // Tile 3 is locked, so pressing it leaves the scene unchanged; tile 2 opens its level
        // because Forest2Unlocked is saved.
        Game.Do("press 3");
        Assert.Equal("Forest_Level_Select", Scene());
        Game.Do("call Main Camera NextButtonReleased", "wait 0.6");
        // Each page slides by 800 and is back at 0 after Previous.
        Assert.Equal(-800, At("All Levels").localPosition.x, 0.01f);
        Game.Do("call Main Camera PreviousButtonReleased", "wait 0.6");
        Assert.Equal(0, At("All Levels").localPosition.x, 0.01f);

        Game.Do("press 2");
        Assert.Equal("Forest_Level_2", Scene());
    }

    [Fact]
    public void Dialog_CloseDropsTheOffer_OkOnTheNextDialogRunsNothingElse()
    {
        Game.Start();
        Game.Do("call AdsManager AgreeToShareData", "wait 0.6", "call DialogBox CloseButton", "wait 0.6");
        Assert.DoesNotContain("Dialog:", Game.Screen());

        // The free-heart button plays its video and then shows the success dialog.
        Game.Do("call Main Camera FreeHeartButtonReleased", "wait 2.5");
        Assert.Contains("Dialog: Success.! - You have received 2 Hearts for watching a video.", Game.Screen());
        int canceled = 0;
        DialogManager.OnDialogCanceled += () => canceled++;
        // OK on that dialog only closes it: the shown-ad count stays at 1.
        Game.Do("call DialogBox OKClicked", "call DialogBox OKReleased", "wait 0.6");
        Assert.DoesNotContain("Dialog:", Game.Screen());
        Assert.Equal(1, AdColony.Ads.ShownCount);
        Game.Do("call DialogBox CloseButton");
        // Close with no dialog showing does not raise OnDialogCanceled.
        Assert.Equal(0, canceled);
    }

    [Fact]
    public void Sound_EachEventPlaysItsClip_AndSoundOffSilencesIt()
    {
        Game.Start();
        Game.Do("call Main Camera SoundButtonReleased", "call Main Camera LeaderboardButtonClicked",
            "call Main Camera SoundButtonReleased", "call Main Camera PlayButtonClicked");
        // The first click, made while sound was off, is logged as "click (silent)", and the
        // second, after sound was turned back on, as "click".
        Assert.Equal(new[] { "click (silent)", "click" }, Sound().played.Skip(Sound().played.Count - 2));

        Game.Do("call Main Camera PlayButtonReleased", "call Main Camera LoadCityLevel", "press 1", "tap", "key down right", "key up right", "wait 2.8");
        Assert.Equal(1f, Sound().pitch);
        Game.Do("move Skater 44 -2.2", "wait 0.3", "key down up", "key up up", "wait 1");
        // Moving the skater to (44, −2.2) and jumping produces this exact clip order from the push
        // onward.
        Assert.Equal(new[] { "push", "star (pitch 2)", "star (pitch 2)", "trophy", "jump", "rail", "slide" }, Sound().played.SkipWhile(c => c != "push"));
    }

    [Fact]
    public void Share_SendsTheTextThroughTheAndroidChooser()
    {
        Game.Start();
        // The total of 7 stars is read into the share text when Share is released.
        PlayerPrefs.SetInt("TotalStars", 7);
        Game.Do("call Main Camera ShareButtonClicked", "call Main Camera ShareButtonReleased");

        AndroidJavaObject chooser = AndroidJavaObject.startedActivity;
        Assert.Equal("android.intent.action.CHOOSER", chooser.action);
        Assert.Equal("Share via..!", chooser.extras["android.intent.extra.TITLE"]);
        AndroidJavaObject send = (AndroidJavaObject)chooser.extras["android.intent.extra.INTENT"];
        Assert.Equal("android.intent.action.SEND", send.action);
        Assert.Equal("text/plain", send.type);
        Assert.StartsWith("I am enjoying this skating game. I have collected 7 stars & completed 1 levels.", (string)send.extras["android.intent.extra.TEXT"]);
    }

    [Fact]
    public void OneOfEachManager_TheFirstOne_RemainsAfterEveryScreenChange()
    {
        Game.Start();
        string[] tags = { "AdsManager", "Shop", "DialogBox", "SoundManager" };
        GameObject[] first = tags.Select(GameObject.FindGameObjectWithTag).ToArray();
        foreach (string change in new[] { "call Main Camera PlayButtonReleased", "call Main Camera LoadCityLevel", "press 1",
            "call Main Camera PauseButton", "call Main Camera PausePanelHomeReleased" })
        {
            Game.Do(change);
            // Each tagged manager stays the same single object after every scene change, and each
            // of the three named roots appears exactly once.
            for (int i = 0; i < tags.Length; i++) Assert.Same(first[i], Assert.Single(GameObject.FindGameObjectsWithTag(tags[i])));
            foreach (string single in new[] { "Purchaser", "SocialManager", "NativeShare" })
                Assert.Single(SceneManager.GetActiveScene().GetRootGameObjects(), go => go.name == single);
        }
        Assert.Equal("Start", Scene());
    }

    [Fact]
    public void ScreenChange_DarkensLoadsTheSceneAndBrightens()
    {
        Game.Start();
        Camera.main.GetComponent<MainCamStartScene>().PlayButtonReleased();
        // At 0.25 s the fader is about half dark and the scene has not changed. By 0.6 s the new
        // scene is loaded and the fader is still fairly dark. By 1.1 s the fader has been removed.
        Engine.Run(0.25f);
        Assert.Equal("Start", Scene());
        Assert.InRange(Game.Find<Image>("Scene Fader").color.a, 0.4f, 0.6f);
        Engine.Run(0.35f);
        Assert.Equal("World_Select", Scene());
        Assert.InRange(Game.Find<Image>("Scene Fader").color.a, 0.6f, 0.9f);
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("Scene Fader"));
    }

    [Fact]
    public void FpsDisplay_ShowsFrameTimeAndRate()
    {
        Game.Start();
        // A frame time of 1/30 s gives 33.3 ms and 30 fps on the single label.
        Engine.frameTime = 1f / 30f;
        Game.Do("wait 3");
        Assert.Equal("33.3 ms (30 fps)", Assert.Single(GUI.labels));
    }

    [Fact]
    public void UiEffects_CharacterSlidesIn_TitlePopsAndIsDismissed_SplashGoes()
    {
        Game.Start();
        // ReplayScene restarts the start screen. After 0.05 s the character is still off to the
        // left and the title is below full size.
        Game.Do("call Main Camera ReplayScene", "wait 0.05");
        Transform character = At("Character"), title = At("Game Title");
        GameObject splash = Program.Find("Splash");
        Assert.True(character.localPosition.x < 0);
        Assert.True(title.localScale.x < 0.9f);

        Game.Do("wait 1");
        Assert.Equal(90, character.localPosition.x, 0.01f);
        Assert.Equal(1, title.localScale.x, 0.001f);
        // A press on the title hides it after 0.6 s, and the splash is destroyed by the end of the
        // next 2 s.
        Game.Do("press Game Title", "wait 0.6");
        Assert.False(title.gameObject.activeSelf);
        Game.Do("wait 2");
        Assert.True(splash == null);
    }

    // The rules the menus rest on.

    [Theory]
    [InlineData(1920, 1080, 0.45f)]
    [InlineData(1280, 960, 0.5f)]
    public void Carousel_EachStepSlidesTheCards400AndTheDot40_ScalingThemByDistanceFromTheCentre(int width, int height, float centre)
    {
        Game.Start();
        Screen.SetResolution(width, height, false);
        Game.Do("call Main Camera PlayButtonReleased");
        // The centre card's scale depends on the screen (0.45 at 1920×1080, 0.5 at 1280×960), and
        // each step away multiplies it by 0.75. For example, at step 2, Forest is at −400 and More
        // at 400, both scaled 0.3.
        float[] scales = { centre, 0.3f, 0.225f, 0.16875f };
        string[] cards = { "City", "Forest", "Desert", "More" };
        Action<int> centred = step =>
        {
            for (int i = 0; i < cards.Length; i++)
            {
                Assert.Equal(400 * (i - step), At(cards[i]).localPosition.x, 0.01f);
                Assert.Equal(scales[Math.Abs(i - step)], At(cards[i]).localScale.x, 0.0001f);
            }
            // The dot moves 40 per step, from −60 at City to 60 at More.
            Assert.Equal(-60 + 40 * step, At("Black Dot").localPosition.x, 0.01f);
        };
        centred(0);
        for (int step = 1; step <= 3; step++)
        {
            Game.Do("call Main Camera NextButtonReleased", "wait 0.6");
            centred(step);
        }
        // On the last card Next is hidden, and the More card opens the publisher link.
        Assert.False(Camera.main.GetComponent<MainCamWorldSelect>().nextBtn.activeSelf);
        Game.Do("call Main Camera LoadMoreButton");
        Assert.Equal(AllAdsManager.PUBLISHER_LINK, Application.openedURL);
        for (int step = 2; step >= 0; step--)
        {
            Game.Do("call Main Camera PreviousButtonReleased", "wait 0.6");
            centred(step);
        }
        // Previous on the first card leaves the world select for the start screen.
        Game.Do("call Main Camera PreviousButtonReleased");
        Assert.Equal("Start", Scene());
    }

    [Fact]
    public void Carousel_ACardTappedAgainMidSlide_WaitsForTheSlideToEnd()
    {
        Game.Start();
        Game.Do("call Main Camera PlayButtonReleased", "call Main Camera LoadDesertLevel", "wait 0.1", "call Main Camera LoadDesertLevel", "wait 0.6");
        // These are the step-1 values of the carousel formula, 400 × (2 − 1) and −60 + 40, so the
        // tap made at 0.1 s added no second step.
        Assert.Equal(400, At("Desert").localPosition.x, 0.01f);
        Assert.Equal(-20, At("Black Dot").localPosition.x, 0.01f);
    }

    [Theory]
    [InlineData("IsForestUnlocked", "LoadForestLevel", 1, "Forest_Level_Select")]
    [InlineData("IsDesertUnlocked", "LoadDesertLevel", 2, "Desert_Level_Select")]
    public void WorldCard_OpensItsLevelSelectOnlyOnceSavedAsUnlocked(string key, string handler, int steps, string select)
    {
        Game.Start();
        Game.Do("call Main Camera PlayButtonReleased");
        for (int i = 0; i < steps; i++) Game.Do("call Main Camera NextButtonReleased", "wait 0.6");
        // Before the key is saved the card leaves the scene unchanged; after it is saved, the same
        // handler opens the level select.
        Game.Do("call Main Camera " + handler);
        Assert.Equal("World_Select", Scene());
        PlayerPrefs.SetInt(key, 1);
        Game.Do("call Main Camera " + handler);
        Assert.Equal(select, Scene());
    }

    [Fact]
    public void ForestCard_ShowsItsSavedProgressOnceUnlocked()
    {
        Game.Start();
        PlayerPrefs.SetInt("IsForestUnlocked", 1);
        PlayerPrefs.SetInt("ForestCurrentLevel", 4);
        PlayerPrefs.SetInt("ForestWonTrophies", 12);
        Game.Do("call Main Camera PlayButtonReleased");
        Assert.Equal("LEVELS       : 4 / 30\nTROPHIES     : 12 / 150", Game.Find<Text>("Forest Stats").text);
        // The lock object is gone once the forest is saved as unlocked.
        Assert.Throws<ArgumentException>(() => Program.Find("Forest Lock"));
    }

    [Theory]
    [InlineData("City")]
    [InlineData("Forest")]
    [InlineData("Desert")]
    public void LevelTiles_FollowSavedProgress_AndPreviousOnTheFirstPageLeaves(string world)
    {
        Game.Start();
        PlayerPrefs.SetInt(world + "2Unlocked", 1);
        PlayerPrefs.SetInt(world + "1AllStars", 1);
        PlayerPrefs.SetInt(world + "1NoSlam", 1);
        PlayerPrefs.SetInt(world + "2AllTrophies", 1);
        PlayerPrefs.SetInt(world + "3AllStars", 1);
        Game.Do("edit " + world + "_Level_Select", "play");
        // Only tiles 1 and 2 are open, so the stars saved for level 3 are not shown, and its first
        // child stays inactive.
        Assert.Contains("Tiles open: 1 Star Icon No Slam Icon, 2 Trophy Icon (pulsing); locked: 28", Game.Screen());
        Assert.False(Program.Find("3").transform.GetChild(0).gameObject.activeSelf);
        Game.Do("call Main Camera PreviousButtonReleased");
        Assert.Equal("World_Select", Scene());
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void FreeGift_IsOfferedOncePerStartScreenVisit_NeverOnceAdsAreRemoved(int adsRemoved)
    {
        Game.Start();
        PlayerPrefs.SetInt("AdsRemoved", adsRemoved);
        Game.Do("call AdsManager AgreeToShareData", "wait 0.6", "call DialogBox CloseButton", "wait 1");
        Assert.DoesNotContain("Dialog:", Game.Screen());
        Game.Do("call Main Camera PlayButtonReleased", "call Main Camera PreviousButtonReleased", "wait 0.6");
        // After returning to the start screen, the gift is offered again only while AdsRemoved is
        // 0.
        Assert.Equal(adsRemoved == 0, Game.Screen().Contains("Dialog: Free Gift"));
    }
}
