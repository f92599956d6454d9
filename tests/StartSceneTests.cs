/*
 * Checks the start screen a new player sees: 10 hearts, 0 stars, and a sound button that flips
 * IsSound, the button's sprite and the start music's volume between 0.8 and 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartSceneTests
{
    [Fact]
    public void NewPlayerSeesTenHeartsAndNoStars_AndTheSoundButtonFlipsSound()
    {
        Game.Start();
        Assert.Equal("10", Game.Find<Text>("Hearts").text);
        Assert.Equal("0", Game.Find<Text>("Stars").text);

        MainCamStartScene start = Camera.main.GetComponent<MainCamStartScene>();
        AudioSource music = GameObject.FindGameObjectWithTag("StartMusic").GetComponent<AudioSource>();
        Assert.Equal(0.8f, music.volume);

        Game.Do("call Main Camera SoundButtonClicked", "call Main Camera SoundButtonReleased");
        Assert.Equal(0, PlayerPrefs.GetInt("IsSound", 1));
        Assert.Same(start.soundOffImage, Game.Find<Image>("Sound").sprite);
        Assert.Equal(0f, music.volume);

        // A release alone flips the sound back, so the toggle takes effect on release.
        Game.Do("call Main Camera SoundButtonReleased");
        Assert.Equal(1, PlayerPrefs.GetInt("IsSound", 1));
        Assert.Same(start.soundOnImage, Game.Find<Image>("Sound").sprite);
        Assert.Equal(0.8f, music.volume);
    }
}
