/*
 * Checks the heart shop, consent, banner, interstitial and video ads, purchases and social calls
 * by driving screens with Game.Do. It then reads PlayerPrefs, UI texts, the banner's visibility
 * and the records the store, ad and social classes keep of what was requested. Hearts are stored
 * as TotalLives, read with a default of 10, which is a new player's count. A pack pays when
 * StoreCatalog.PayNextPurchaseForTest was called before it; without that call it is recorded as
 * attempted and adds nothing. The consent choice is what creates the banner and video ad, so the
 * ad tests make that choice first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Stores;
using Xunit;

/// <summary>The heart shop, ads and consent, sign-in and leaderboards.</summary>
public class ShopAdsTests
{
    /// <summary>From the start screen through the world and level selects to the level's play screen.</summary>
    static void ToLevel(int level)
    {
        Game.Do("call Main Camera PlayButtonReleased", "call Main Camera LoadCityLevel", "press " + level, "wait 0.6");
    }

    static int Hearts() { return PlayerPrefs.GetInt("TotalLives", 10); }

    /// <summary>
    /// The scale is 0 while the shop is closed and 0.9 once its 0.6 s opening has run.
    /// </summary>
    static float ShopScale() { return Game.Find<Transform>("Shop Panel").localScale.x; }

    [Fact]
    public void HeartShop_OpensOnEveryScreen_PricedByTheStore_PacksGoUnpaid_CloseBringsTheBannerBackOnPlay()
    {
        Game.Start();
        // The dialog that follows the consent choice is closed here; pressing OK on it plays a
        // video instead, as the consent test shows.
        Game.Do("call AdsManager AgreeToShareData", "call DialogBox CloseButton", "call Main Camera ShowHeartShop");
        Assert.NotNull(Game.Find<GUITween>("Shop Panel"));
        Assert.NotNull(Game.Find<USD_Animation1>("1"));
        Assert.NotNull(Game.Find<USD_Animation25>("25"));
        Assert.NotNull(Game.Find<USD_Animation100>("100"));
        Game.Do("wait 0.6");
        Assert.Equal(0.9f, ShopScale(), 3);
        // The prices come from the store's catalogue, one per pack.
        Assert.Equal(new[] { "$0.99", "$4.99", "$9.99", "$24.99", "$49.99", "$99.99" },
            Enumerable.Range(1, 6).Select(i => Game.Find<Text>("Price#" + i).text));

        Game.Do("call Shop USD_1_Clicked", "call Shop USD_1_Released", "call Shop USD_100_Clicked", "call Shop USD_100_Released");
        Assert.Equal(new[] { "skater_smallest_pack", "skater_biggest_pack" }, StoreCatalog.PurchasesAttempted);
        // Both packs were attempted but neither was paid, so the hearts and the ads flag stay
        // unchanged.
        Assert.Equal(10, Hearts());
        Assert.Equal(0, PlayerPrefs.GetInt("AdsRemoved", 0));
        Game.Do("call Shop CloseButtonEvent", "wait 0.6");
        Assert.Equal(0f, ShopScale());

        // Each step moves on to the world select, the level select and then the play screen,
        // opening and closing the shop there. The banner hides while the shop is open and comes
        // back only after the shop is closed on the play screen.
        foreach (string toNextScreen in new[] { "call Main Camera PlayButtonReleased", "call Main Camera LoadCityLevel", "press 1" })
        {
            Game.Do(toNextScreen, "call Main Camera ShowHeartShop", "wait 0.6");
            Assert.Equal(0.9f, ShopScale(), 3);
            Assert.False(AllAdsManager.banner.IsVisible);
            Game.Do("call Shop CloseButtonEvent", "wait 0.6");
            Assert.Equal(0f, ShopScale());
            Assert.Equal(toNextScreen == "press 1", AllAdsManager.banner.IsVisible);
        }
    }

    [Fact]
    public void ConsentFirst_BannerOnlyOnPlayScreen_InterstitialsOnWinAndFail_VideoGivesTwoHearts()
    {
        Game.Start();
        Assert.Contains("Panels: Consent Panel", Game.Screen());
        Game.Do("call AdsManager OpenPrivacyPolicyLink", "call AdsManager AgreeToShareData", "wait 0.5");
        Assert.Equal("https://www.google.com/about/company/user-consent-policy.html", Application.openedURL);
        Assert.DoesNotContain("Consent Panel", Game.Screen());
        // There is no banner on the start screen, even with consent given.
        Assert.False(AllAdsManager.banner.IsVisible);

        Game.Do("call DialogBox OKReleased", "wait 2.1");
        // Pressing OK on the dialog plays one video, whose reward takes hearts from 10 to 12 and
        // updates the label.
        Assert.Equal(1, AdColony.Ads.ShownCount);
        Assert.Equal(12, Hearts());
        Assert.Equal("12", Game.Find<Text>("Hearts").text);

        ToLevel(1);
        Assert.True(AllAdsManager.banner.IsVisible);
        // A 90 px banner on a 1080 px screen is 60 units of the 720-unit canvas.
        Assert.Equal(260f, Game.Find<Transform>("Pause").localPosition.y, 3);
        Assert.Equal(260f, Game.Find<Transform>("Score").localPosition.y, 3);
        // The interstitial covers the screen until its user closes it, a second after it opens.
        Game.Do("call Main Camera LevelComplete", "wait 1.6");
        Assert.Equal(1, GoogleMobileAds.Api.InterstitialAd.ShownCount);
        // Restarting and then failing shows a second interstitial; going home from the fail panel
        // hides the banner.
        Game.Do("call Main Camera EndRestartReleased", "wait 0.6", "call Main Camera LevelFailed", "wait 0.6");
        Assert.Equal(2, GoogleMobileAds.Api.InterstitialAd.ShownCount);
        Game.Do("call Main Camera FailHomeReleased");
        Assert.False(AllAdsManager.banner.IsVisible);
    }

    [Fact]
    public void SignedInAtStart_ReportsScoreAndLevelFiveAchievement_OpensLeaderboardAndAchievements()
    {
        Game.Start();
        Game.Do("call Main Camera LeaderboardButtonClicked", "call Main Camera LeaderboardButtonReleased",
            "call SocialManager ShowAchievemnetsUI");
        Assert.Equal(new[] { "leaderboard", "achievements" }, Social.Opened);

        PlayerPrefs.SetInt("TotalStars", 7);
        PlayerPrefs.SetInt("City5Unlocked", 1);
        ToLevel(5);
        Game.Do("call Main Camera LevelComplete");
        // The leaderboard gets the TotalStars value first, then the level 5 win reports its
        // achievement at 100.
        Assert.Equal(new[] { "superstar_leaderboard: 7", "achievement_level_5: 100" }, Social.Reported);
    }

    [Theory]
    [InlineData("USD_1_Released", 40)]
    [InlineData("USD_5_Released", 210)]
    [InlineData("USD_10_Released", 440)]
    [InlineData("USD_25_Released", 1150)]
    [InlineData("USD_50_Released", 2400)]
    [InlineData("USD_100_Released", 5000)]
    public void PaidPack_AddsItsHearts_RemovesAds_AndRefreshesTheCounts(string packReleased, int hearts)
    {
        Game.Start();
        StoreCatalog.PayNextPurchaseForTest();
        Game.Do("call Main Camera ShowHeartShop", "call Shop " + packReleased);
        // Each pack adds its hearts to the starting 10, and any paid pack removes ads.
        Assert.Equal(10 + hearts, Hearts());
        Assert.Equal(1, PlayerPrefs.GetInt("AdsRemoved", 0));
        Assert.Equal("" + (10 + hearts), Game.Find<Text>("Hearts").text);
        Assert.Equal("" + (10 + hearts), Game.Find<Text>("Shop Hearts").text);
        Assert.Equal("Success.!", Game.Find<Text>("Title").text);
    }

    [Fact]
    public void PackBoughtBeforeTheStoreIsReady_IsNotAttempted()
    {
        Game.Start();
        Purchaser.m_StoreController = null; // the store has not answered Initialize yet
        Game.Do("call Main Camera ShowHeartShop", "call Shop USD_10_Released");
        // With no store controller, no purchase is attempted and nothing is paid.
        Assert.Empty(StoreCatalog.PurchasesAttempted);
        Assert.Equal(10, Hearts());
    }

    [Fact]
    public void OnceAdsAreRemoved_NoBannerInterstitialOrVideoOffer()
    {
        Game.Start();
        Game.Do("call AdsManager AgreeToShareData", "call DialogBox CloseButton");
        ToLevel(1);
        StoreCatalog.PayNextPurchaseForTest();
        Game.Do("call Main Camera ShowHeartShop", "call Shop USD_1_Released", "call Shop CloseButtonEvent", "wait 0.6");
        // Once a pack is bought on the play screen, the banner does not come back after the shop
        // closes.
        Assert.False(AllAdsManager.banner.IsVisible);

        Game.Do("call Main Camera LevelFailed", "wait 1.1");
        // A failed level shows no interstitial once ads are removed.
        Assert.Equal(0, GoogleMobileAds.Api.InterstitialAd.ShownCount);
        Game.Do("call Main Camera FailHomeReleased", "wait 0.5");
        Assert.Equal("Success.!", Game.Find<Text>("Title").text);
        Assert.False(AllAdsManager.banner.IsVisible);
    }

    [Theory]
    [InlineData("AgreeToShareData", 1, null, "1", false)]
    [InlineData("DoNotAgreeToShareData", 0, "1", "0", true)]
    public void ConsentChoice_IsKept_AndAsksForTheAdsItAllows(string choice, int agreed, string npa, string consent, bool gdprRequired)
    {
        Game.Start();
        Assert.Null(AllAdsManager.banner);
        Game.Do("call AdsManager " + choice);
        Assert.Equal(1, PlayerPrefs.GetInt("IsGDPRSet", 0));
        // Both choices set IsGDPRSet; the -1 default tells an unset agreement apart from a
        // refusal.
        Assert.Equal(agreed, PlayerPrefs.GetInt("IsAgreedForDataSharing", -1));
        string askedNpa;
        // TryGetValue leaves askedNpa null when the banner request has no npa extra, which is what
        // the agreeing row expects.
        AllAdsManager.banner.Request.Extras.TryGetValue("npa", out askedNpa);
        Assert.Equal(npa, askedNpa);
        Assert.Equal(consent, AdColony.Ads.Options.GdprConsentString);
        Assert.Equal(gdprRequired, AdColony.Ads.Options.GdprRequired);
        Assert.NotNull(AllAdsManager.videoAd);
    }

    [Fact]
    public void VideoClosedBeforeItsEnd_PaysNothing_GivesTheSoundBack_AndLoadsAnother()
    {
        Game.Start();
        Game.Do("call AdsManager AgreeToShareData", "call DialogBox CloseButton");
        AdColony.InterstitialAd shown = AllAdsManager.videoAd;
        // Closing the video after 1 s pays nothing, unpauses audio and loads a fresh video ad.
        Game.Do("call Main Camera FreeHeartButtonReleased", "wait 1", "close ad", "wait 2");
        Assert.Equal(10, Hearts());
        Assert.False(AudioListener.pause);
        Assert.NotSame(shown, AllAdsManager.videoAd);
    }

    [Fact]
    public void VideoWithinFiveSecondsOfAReward_PaysNothing_ThenPaysAgain()
    {
        Game.Start();
        Game.Do("call AdsManager AgreeToShareData", "call DialogBox CloseButton");
        Game.Do("call Main Camera FreeHeartButtonReleased", "wait 2.1");
        Assert.Equal(12, Hearts());
        Game.Do("call Main Camera FreeHeartButtonReleased", "wait 2.1");
        Assert.Equal(12, Hearts());
        // A second video 2.1 s after the first reward pays nothing. The third comes more than 5 s
        // (2.1 + 3) after that reward and pays 2 more, for 14 in all.
        Game.Do("wait 3", "call Main Camera FreeHeartButtonReleased", "wait 2.1");
        Assert.Equal(14, Hearts());
    }
}
