/*
 * Scene-wide audio singleton that plays UI, cutscene and in-game sounds by fixed array index and
 * manages music volume and position. Volumes come from the saved strings "vol_snd", which sets the
 * whole listener, and "vol_msc", which sets music only. Start applies them once and then disables
 * the component. Looped item and water sounds fade like those in AudioEnemyManager: stop methods
 * step volume down by 0.1 every 0.05 s, and play methods cancel the fade and reset volume to 1.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    public AudioSource[] sounds;
    public AudioSource[] inGameSounds;
    public AudioSource[] gold;
    public AudioSource[] pl_break;
    public AudioSource[] rock_break;
    public AudioSource music;
    public AudioSource item_speed;
    public AudioSource item_protected;
    public AudioSource item_jump;
    public AudioSource item_artifact;
    public AudioSource item_star;
    public AudioSource water_run;

    //cinematic
    public AudioSource cameraSwitch;
    public AudioSource newColor;

    /// <summary>
    /// Playback position stored by saveMusicCheckpoint and restored by playMusicCheckpoint; it is 0
    /// until the first save.
    /// </summary>
    private float music_time;


    public static AudioManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    void Start () {
        // System.Single.Parse throws on a stored string it cannot read, which would end Start
        // before the level check below.
        AudioListener.volume = System.Single.Parse(SavingManager.getDecData(0, "vol_snd"));
        music.volume = System.Single.Parse(SavingManager.getDecData(0, "vol_msc"));
        // In level index 0, nonzero music is capped at 0.25 whatever was saved, and a saved 0
        // stays silent. changeVolumeMusic and unmuteMusic later restore the saved value without
        // this cap.
        if (MenuInGame.Instance!=null)
        {
            if (MenuInGame.Instance.getLevelIndex()==0)
            {
                if (music.volume != 0)
                {
                    music.volume = 0.25f;
                }
            }
        }
        this.enabled = false;
	}
	
    //------
    public void playGeneric()
    {
        // The sounds array must be ordered to match these fixed indices 0 to 13, so it needs at
        // least 14 entries; index 8 belongs to playLevelTime, 6 to the new stage sound and 7 to
        // the new level sound.
        sounds[0].Play();
    }

    public void playSelect()
    {
        sounds[1].Play();
    }

    public void playCancel()
    {
        sounds[2].Play();
    }

    public void playPresent()
    {
        sounds[3].Play();
    }

    public void playPresentShow()
    {
        sounds[4].Play();
    }

    public void playLevelMedal()
    {
        sounds[5].Play();
    }

    public void playLevelTime()
    {
        sounds[8].Play();
    }

    public void playNewStage()
    {
        sounds[6].Play();
    }

    public void playNewLevel()
    {
        sounds[7].Play();
    }

    public void playTaskYes()
    {
        sounds[9].Play();
    }

    public void playTaskBut()
    {
        sounds[10].Play();
    }

    public void playUnlockArtifact()
    {
        sounds[11].Play();
    }

    public void playUnlockEnemy()
    {
        sounds[12].Play();
    }

    public void playBuySmth()
    {
        sounds[13].Play();
    }

    public void playCamSwitch()
    {
        cameraSwitch.Play();
    }

    public void playColor()
    {
        newColor.Play();
    }

    public void playTimeChange()
    {
        // inGameSounds uses indices 0 to 2 and needs at least three entries.
        inGameSounds[0].Play();
    }

    public void playTimeLast()
    {
        inGameSounds[1].Play();
    }

    public void playTimeLeft()
    {
        inGameSounds[2].Play();
    }


    public void changeVolumeSound()
    {
        // Re-reads the saved value instead of taking an argument, so callers must store the new
        // volume first.
        AudioListener.volume = System.Single.Parse(SavingManager.getDecData(0, "vol_snd"));
    }

    public void changeVolumeMusic()
    {
        music.volume = System.Single.Parse(SavingManager.getDecData(0, "vol_msc"));
    }

    public void playMusic()
    {
        music.Play();
    }

    public void saveMusicCheckpoint()
    {
        music_time = music.time;
    }

    public void playMusicCheckpoint()
    {
        // Rewinds to the saved time before playing, then cuts the three item loops without a fade.
        music.time = music_time;
        music.Play();
        item_jump.Stop();
        item_speed.Stop();
        item_protected.Stop();
    }

    public void muteMusic()
    {
        // Each call halves the current volume, so two calls leave a quarter; unmuteMusic resets to
        // the saved value in one step instead of doubling.
        music.volume *= 0.5f;
    }

    public void unmuteMusic()
    {
        music.volume = System.Single.Parse(SavingManager.getDecData(0, "vol_msc"));
    }

    public void pauseMusic()
    {
        music.Pause();
    }

    public void pauseSound()
    {
        item_jump.Pause();
        item_speed.Pause();
        item_protected.Pause();
    }

    public void unPauseMusic()
    {
        music.UnPause();
    }

    public void unPauseSound()
    {
        item_jump.UnPause();
        item_speed.UnPause();
        item_protected.UnPause();
    }

    public void playItemJump()
    {
        item_jump.Play();
    }

    public void playItemStar()
    {
        item_star.Play();
    }

    public void playItemArtifact()
    {
        item_artifact.Play();
    }

    public void playItemSpeed()
    {
        CancelInvoke("stopItemSpeedInvoke");
        item_speed.volume = 1;
        item_speed.Play();
    }

    public void stopItemSpeed()
    {
        // Same fade as the water and shield loops: from 1 to 0 in about ten 0.05 s ticks.
        InvokeRepeating("stopItemSpeedInvoke", 0, 0.05f);
    }

    private void stopItemSpeedInvoke()
    {
        item_speed.volume -= 0.1f;
        if (item_speed.volume <= 0)
        {
            CancelInvoke("stopItemSpeedInvoke");
            item_speed.Stop();
        }
    }

    //Water
    public void playWater()
    {
        CancelInvoke("stopWaterInvoke");
        water_run.volume = 1;
        water_run.Play();
    }

    public void stopWater()
    {
        InvokeRepeating("stopWaterInvoke", 0, 0.05f);
    }

    private void stopWaterInvoke()
    {
        water_run.volume -= 0.1f;
        if (water_run.volume <= 0)
        {
            CancelInvoke("stopWaterInvoke");
            water_run.Stop();
        }
    }

    //Shield
    public void playItemProtected()
    {
        CancelInvoke("stopItemProtectedInvoke");
        item_protected.volume = 1;
        item_protected.Play();
    }

    public void stopItemProtected()
    {
        InvokeRepeating("stopItemProtectedInvoke", 0, 0.05f);
    }

    private void stopItemProtectedInvoke()
    {
        item_protected.volume -= 0.1f;
        if (item_protected.volume <= 0)
        {
            CancelInvoke("stopItemProtectedInvoke");
            item_protected.Stop();
        }
    }

    //Gold
    public void playGold()
    {
        // Random.Range(int, int) excludes the upper bound, so every entry can play; the same holds
        // for playPlBreak and playRocksBreak, and each array must not be empty.
        gold[Random.Range(0, gold.Length)].Play();
    }


    //plBreak
    public void playPlBreak()
    {
        pl_break[Random.Range(0, pl_break.Length)].Play();
    }

    //rockBreak
    public void playRocksBreak()
    {
        rock_break[Random.Range(0, rock_break.Length)].Play();
    }

}
