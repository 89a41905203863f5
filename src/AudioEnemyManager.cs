/*
 * Plays pickup and ambient sounds through a scene singleton, with pause and unpause for the item
 * sources. The looped speed, shield and water sounds fade out instead of stopping at once. Each
 * stop method starts a repeating Invoke that lowers volume by 0.1 every 0.05 s until it reaches 0.
 * Each play method cancels that fade and resets the volume to 1.
 */
using UnityEngine;

public class AudioEnemyManager : MonoBehaviour {

    public AudioSource[] gold;
    public AudioSource item_speed;
    public AudioSource item_protected;
    public AudioSource item_jump;
    public AudioSource item_star;
    public AudioSource sound_go;
    public AudioSource water_run;

    public static AudioEnemyManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void playItemJump()
    {
        item_jump.Play();
    }

    public void playItemStar()
    {
        item_star.Play();
    }

    public void playSoundGo()
    {
        sound_go.Play();
    }

    public void pauseSound()
    {
        item_jump.Pause();
        item_speed.Pause();
        item_protected.Pause();
        item_star.Pause();
        sound_go.Pause();
    }

    public void UnPauseSound()
    {
        item_jump.UnPause();
        item_speed.UnPause();
        item_protected.UnPause();
        item_star.UnPause();
        sound_go.UnPause();
    }

    //Speed
    public void playItemSpeed()
    {
        // Cancelling first keeps a fade still in progress from turning the restarted sound back
        // down.
        CancelInvoke("stopItemSpeedInvoke");
        item_speed.volume = 1;
        item_speed.Play();
    }

    public void stopItemSpeed()
    {
        // From volume 1 the fade takes about ten ticks, roughly half a second, with the first tick
        // running at once. A second call during a fade adds another repeat, and the first to reach
        // zero cancels both by name.
        InvokeRepeating("stopItemSpeedInvoke", 0, 0.05f);
    }

    private void stopItemSpeedInvoke()
    {
        item_speed.volume -= 0.1f;
        // AudioSource clamps volume at 0, so a float remainder just above zero is cleared on the
        // next tick.
        if (item_speed.volume <= 0)
        {
            CancelInvoke("stopItemSpeedInvoke");
            item_speed.Stop();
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
        // Random.Range(int, int) excludes the upper bound, so every entry can play; the array must
        // not be empty.
        gold[Random.Range(0, gold.Length)].Play();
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
}
