/*
 * Plays a timed intro cutscene. Start plays Animator state "0", then nextScene keeps rescheduling
 * itself with Invoke. Each step plays the state named by the next number, hands the active virtual
 * camera from the previous index to the current one, and sets playback speed, fog, ambient light
 * or time scale. Step 17 schedules loadTraining instead, which saves a flag and loads "level_00".
 */
using UnityEngine;
using Cinemachine;

public class Anim_Intro_Control : MonoBehaviour {

    private Animator anim;

    public CinemachineVirtualCamera[] cinemachine_cam;

    /// <summary>
    /// Serves as both the Animator state name and the camera index, so the controller needs states
    /// "0" to "17" and cinemachine_cam needs at least 18 entries.
    /// </summary>
    private int scene_number = 0;

    public Animator anim_boom;
    public ParticleSystem exp1;

    public level_08_rock_fall[] rocks_fall;

    public MeshRenderer house_shadow;

    private AudioSource sound;

    //////////////////////
    void Awake () {
        anim = GetComponent<Animator>();
        sound = GetComponent<AudioSource>();
    }

    void Start ()
    {
        anim.Play(scene_number.ToString());
        anim.speed = 0.030f;
        // The first wait is 5.65 s with the state playing at 0.03 speed.
        Invoke("nextScene", 5.65f);
    }

    //////////////////////

    public void nextScene()
    {
        scene_number++;
        anim.Play(scene_number.ToString());
        changeCinemachine();
        switch (scene_number) {
            case 1: anim.speed = 0.125f; Invoke("nextScene", 6.000f); break;
            case 2: anim.speed = 0.075f; Invoke("nextScene", 3.000f); break;
            case 3: anim.speed = 0.050f; Invoke("nextScene", 3.450f); break;
            case 4: anim.speed = 0.100f; Invoke("nextScene", 4.000f); break;
            case 5: anim.speed = 0.025f; Invoke("nextScene", 4.200f); break;
            case 6: anim.speed = 0.060f; Invoke("nextScene", 7.600f); break;
            case 7: anim.speed = 0.150f; Invoke("nextScene", 5.000f); break;
            case 8: anim.speed = 0.150f; house_shadow.enabled = true; Invoke("nextScene", 4.000f); break;
            case 9: anim.speed = 0.175f; Invoke("nextScene", 2.750f); break;
            case 10: anim.speed = 0.100f; Invoke("nextScene", 6.000f); break;
            case 11: SkyFogIntro.Instance.changeAmbient(); anim.speed = 0.035f; Invoke("nextScene", 8.200f); break;
            case 12: SkyFogIntro.Instance.changeAmbient(); anim.speed = 0.035f; Invoke("nextScene", 8.200f); break;
            // Time.timeScale 0.2 also slows Invoke, so this 0.8 s wait lasts about 4 real seconds.
            // Step 14 sets 0.75, stretching its 3.25 s to about 4.3 s, and no later step in this
            // class changes the time scale.
            case 13: SkyFogIntro.Instance.changeAmbient(); anim.speed = 0.200f; anim_boom.enabled = true; anim_boom.Play("anim_bone_rock_go"); exp1.Play(); sound.Play(); Time.timeScale = 0.2f; Invoke("nextScene", 0.8f); break;
            case 14: SkyFogIntro.Instance.changeAmbient(); anim.speed = 0.040f; for (int i = 0; i < rocks_fall.Length; i++) { rocks_fall[i].startFall(); } Time.timeScale = 0.75f; Invoke("nextScene", 3.25f); break;
            case 15: SkyFogIntro.Instance.changeAmbient(); RenderSettings.fogEndDistance=4100; anim.speed = 0.1f; Invoke("nextScene", 3.000f); break;
            // Saved quality "0" gives a fog end of 2500; any other value gives 3000.
            case 16: if (SavingManager.getDecData(0,"quality")=="0") { RenderSettings.fogEndDistance = 2500; } else {  RenderSettings.fogEndDistance = 3000; } SkyFogIntro.Instance.changeAmbient(); anim.speed = 0.1f; Invoke("nextScene", 3.75f); break;
            case 17: anim.speed = 0.15f; Invoke("loadTraining", 5.0f); break;
        }
    }

    private void changeCinemachine ()
    {
        // Disables the camera at scene_number - 1 and enables the one at scene_number, so it is
        // valid only after nextScene has incremented past 0.
        cinemachine_cam[scene_number - 1].enabled = false; cinemachine_cam[scene_number].enabled = true;
    }

    public void loadTraining()
    {
        // Stores "first" as "2" and saves it before the scene load starts.
        SavingManager.setDecData(0, "first", "2");
        SavingManager.saveData();
        LoadManager.Instance.loadScene("level_00");
    }
}
