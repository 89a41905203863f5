/*
 * Scene helper reached through Instance. It plays named states on its own Animator, swaps between
 * two music sources, starts or halts falling rocks, and shows or hides two text panels. Each panel
 * is driven through its Animator plus the AnimDisable beside it. Show re-enables the animators and
 * schedules a 3 s shutdown; hide plays "hide" and schedules a 1 s shutdown that also zeroes the
 * panel's alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class Anim_Start_Control : MonoBehaviour {

    private Animator anim;

    [SerializeField]
    private level_08_rock_fall[] rocks;

    [SerializeField]
    private Animator canv_text;
    private AnimDisable canv_text_dis;

    private AnimDisable canv_skip_dis;

    [SerializeField]
    private LangText lang_text;

    [SerializeField]
    private AudioSource music;

    [SerializeField]
    private AudioSource music_game;

    [SerializeField]
    private Animator canv_skip;

    public static Anim_Start_Control Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        anim = GetComponent<Animator>();
        // Fetched per panel because AnimDisable.Instance points only at whichever one woke last.
        canv_text_dis = canv_text.GetComponent<AnimDisable>();
        canv_skip_dis = canv_skip.GetComponent<AnimDisable>();
    }

    public void trainingView(string anim_name)
    {
        anim.Play(anim_name);
    }

    public void setSceneMusic()
    {
        music.Play();
        music_game.Stop();
    }

    public void setGameMusic()
    {
        music.Stop();
        music_game.Play();
    }

    //rocks
    public void startRocksFall()
    {
        for (int i = 0; i < rocks.Length; i++)
        {
            rocks[i].startFall();
        }
    }

    private void stopRocksFall()
    {
        for (int i = 0; i < rocks.Length; i++)
        {
            rocks[i].stopRocks();
        }
    }

    /// <summary>
    /// Unlike stopRocksFall, this also disables each rock component after halting it.
    /// </summary>
    public void stopRocks()
    {
        for (int i = 0; i < rocks.Length; i++)
        {
            rocks[i].stopRocks();
            rocks[i].enabled = false;
        }
    }

    //canv
    public void updateCanvText(string new_id)
    {
        lang_text.updateString(new_id);
        lang_text.SetText();
    }

    public void showCanvText()
    {
        // stopAnim cancels a pending hide shutdown, so a show within a second of a hide is not
        // blanked by it.
        canv_text_dis.stopAnim();
        canv_text.enabled = true;
        canv_text_dis.startAnimChild();
        canv_text.Play("show");
    }

    public void hideCanvText()
    {
        // The shutdown is scheduled before the animator is re-enabled, so the "hide" state plays
        // for 1 s before everything is switched off.
        canv_text_dis.stopAnimHide();
        canv_text.enabled = true;
        canv_text.Play("hide");
    }

    public void showCanvSkip()
    {
        canv_skip_dis.stopAnim();
        canv_skip.enabled = true;
        canv_skip_dis.startAnimChild();
        canv_skip.Play("show");
    }

    public void hideCanvSkip()
    {
        canv_skip_dis.stopAnimHide();
        canv_skip.enabled = true;
        canv_skip.Play("hide");
    }

}
