// Audio: the music, ambient and effect channels through the level's flow.
using UnityEngine;
using Xunit;

/// <summary>
/// Each channel is checked at one step of the level: the start clips, the nitro effect after a
/// one-frame LeftShift hold, music stopped by the first Escape and playing after the second, the
/// cop track and ambient after AlertCops, and at the wreck the game-over effect on the override
/// channel, with fadeOut set and a BustedMusic clone in the scene.
/// </summary>
public class AudioTests
{
    [Fact]
    public void ChannelsChangeWithStartTurboPauseChaseAndGameOver()
    {
        Transform car = DrivingTests.ToLevel();
        SoundManager sound = SoundManager.Instance;
        Assert.Equal("ambientStart", sound.musicSource.clip.name);
        Assert.Equal("ambientNoCops", sound.ambientSource.clip.name);
        Play.Keys("hold LeftShift 1");
        Assert.Equal("nitroSFX", sound.sfxSource.clip.name);
        Play.Keys("Escape");
        Assert.False(sound.musicSource.isPlaying);
        Play.Keys("Escape");
        Assert.True(sound.musicSource.isPlaying);
        GameManager.Instance.AlertCops();
        Assert.StartsWith("musicTrack", sound.musicSource.clip.name);
        Assert.Equal("ambientCops", sound.ambientSource.clip.name);
        car.GetComponent<Hitpoints>().GotHit(3);
        Play.Keys("wait 2");
        Assert.Equal("gameoverSFX", sound.overrideChannel.clip.name);
        Assert.True(sound.fadeOut);
        Assert.NotNull(GameObject.Find("BustedMusic(Clone)"));
    }

    [Fact]
    public void MusicStartedAfterTheGameOverFadeKeepsPlaying()
    {
        Transform car = DrivingTests.ToLevel();
        SoundManager sound = SoundManager.Instance;
        car.GetComponent<Hitpoints>().GotHit(3);
        // After 120 frames the game-over fade has left the music stopped. The revive and a later
        // AlertCops must start it again, and 120 frames later both music and ambient are expected
        // to be playing, so nothing left from the fade silences them.
        Play.Keys("wait 120");
        Assert.False(sound.musicSource.isPlaying);
        // The revive continues the music and ambient, and the cops bring the next track.
        Play.Keys("Q", "wait 10");
        GameManager.Instance.AlertCops();
        Play.Keys("wait 120");
        Assert.StartsWith("musicTrack", sound.musicSource.clip.name);
        Assert.True(sound.musicSource.isPlaying);
        Assert.True(sound.ambientSource.isPlaying);
    }
}
