/*
 * Runs a two-button toggle: each select method plays "selected" on the chosen button and
 * "unselected" on the other, and makes only the unselected one interactable, while showControls
 * resets the pair to button 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class canv_control : MonoBehaviour {

    public Animator anim_but1;
    public Animator anim_but2;

    public Button but1;
    public Button but2;

    private Animator anim;

    public static canv_control Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Button 2 starts selected and non-interactable, matching selectBut2.
    /// </summary>
    public void showControls()
    {
        // Only showControls turns the Animator on.
        anim.enabled = true;
        anim_but1.Play("unselected");
        anim_but2.Play("selected");
        but1.interactable = true;
        but2.interactable = false;
    }

    public void hideControls()
    {
        anim.Play("hide");
    }

    public void selectBut1()
    {
        anim_but1.Play("selected");
        anim_but2.Play("unselected");
        // Locking the chosen button keeps it from being pressed again.
        but1.interactable = false;
        but2.interactable = true;
    }

    public void selectBut2()
    {
        anim_but1.Play("unselected");
        anim_but2.Play("selected");
        but1.interactable = true;
        but2.interactable = false;
    }
}
