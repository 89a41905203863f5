/*
 * Checks the audio managers in loaded levels: volumes taken from the saved settings and from the
 * level, music muting, sounds started by index, pause and resume, and fades that end a sound over
 * time or are cut short by a new play. Each test writes saved values before loading a level so the
 * managers start from them. Wait then advances whole frames between a call and its check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests : GameTest
{
    // Volumes come from the settings; the training level's music plays at 0.25.
    [Fact]
    public void VolumesFollowSettingsAndLevel()
    {
        SavingManager.setDecData(0, "vol_snd", "0.5");
        SavingManager.setDecData(0, "vol_msc", "0.8");
        Load("level_00");
        AudioManager audio = AudioManager.Instance;
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.25f, audio.music.volume);
        // The manager component itself is disabled in the training level.
        Assert.False(audio.enabled);

        Load("level_04");
        Assert.Equal(0.8f, AudioManager.Instance.music.volume);
        AudioManager.Instance.muteMusic();
        AudioManager.Instance.muteMusic();
        // Two mutes leave a quarter of 0.8, that is 0.2, compared to five decimal places because
        // the float result is not exact; one unmute brings back the full 0.8.
        Assert.Equal(0.2f, AudioManager.Instance.music.volume, 5);
        AudioManager.Instance.unmuteMusic();
        Assert.Equal(0.8f, AudioManager.Instance.music.volume);

        SavingManager.setDecData(0, "vol_msc", "0");
        Load("level_00");
        // A zero setting gives zero in the training level too, so the level's 0.25 is not applied
        // over it.
        Assert.Equal(0f, AudioManager.Instance.music.volume);
    }

    // Sounds play by their index, pause and resume, fade out, and a fade stops for a new play.
    [Fact]
    public void SoundsPlayPauseAndFade()
    {
        Load("level_04");
        AudioManager audio = AudioManager.Instance;
        audio.playNewLevel();
        audio.playLevelTime();
        audio.playTimeLeft();
        // Of the first 14 sounds, only indices 7 and 8 are playing after the three calls.
        Assert.Equal(new[] { 7, 8 }, Enumerable.Range(0, 14).Where(i => audio.sounds[i].isPlaying));
        Assert.True(audio.inGameSounds[2].isPlaying);

        audio.playItemSpeed();
        audio.pauseSound();
        Assert.False(audio.item_speed.isPlaying);
        audio.unPauseSound();
        Assert.True(audio.item_speed.isPlaying);
        Assert.False(audio.item_jump.isPlaying);

        audio.stopItemSpeed();
        // The fade lasts longer than 0.3 s, so the sound still plays at a volume between 0.01 and
        // 0.7.
        Wait(0.3f);
        Assert.True(audio.item_speed.isPlaying);
        Assert.InRange(audio.item_speed.volume, 0.01f, 0.7f);
        // Playing again during the fade stops the fade: 0.3 s later the volume is back at 1, and a
        // fresh stop is needed to end the sound within 0.6 s.
        audio.playItemSpeed();
        Wait(0.3f);
        Assert.Equal(1f, audio.item_speed.volume);
        audio.stopItemSpeed();
        Wait(0.6f);
        Assert.False(audio.item_speed.isPlaying);

        audio.playRocksBreak();
        // Exactly one of the rock-break sources plays per call.
        Assert.Single(audio.rock_break, s => s.isPlaying);
    }

    // The level's item sounds: one gold clip at random, the water's fade, pause of the items.
    [Fact]
    public void EnemySoundsPlayAndFade()
    {
        Load("level_04");
        AudioEnemyManager audio = AudioEnemyManager.Instance;
        audio.playGold();
        Assert.Single(audio.gold, s => s.isPlaying);
        // Water stops by fading; after 0.6 s it is no longer playing.
        audio.playWater();
        audio.stopWater();
        Wait(0.6f);
        Assert.False(audio.water_run.isPlaying);
        audio.playItemProtected();
        audio.playSoundGo();
        // Pausing stops both item sounds, and UnPauseSound resumes both.
        audio.pauseSound();
        Assert.False(audio.item_protected.isPlaying || audio.sound_go.isPlaying);
        audio.UnPauseSound();
        Assert.True(audio.item_protected.isPlaying && audio.sound_go.isPlaying);
    }
}
