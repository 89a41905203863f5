/*
 * Switches off an Animator after a delay; the hide variant also disables the child animators and
 * sets the CanvasGroup's alpha to 0.
 */
using UnityEngine;

public class AnimDisable : MonoBehaviour {

    public Animator[] animChild;
    private Animator anim;

    private CanvasGroup canv;

    /// <summary>
    /// Overwritten by every Awake, so with several instances it points at the last one to wake.
    /// </summary>
    public static AnimDisable Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        anim = GetComponent<Animator>();
        canv = GetComponent<CanvasGroup>();
    }

    public void stopAnim()
    {
        // Both schedulers cancel both pending calls first, so only the latest request runs: 3 s
        // for a plain stop, 1 s for a hide.
        CancelInvoke("disableAnim");
        CancelInvoke("disableAnimHide");
        Invoke("disableAnim", 3.0f);
    }

    public void stopAnimHide()
    {
        CancelInvoke("disableAnim");
        CancelInvoke("disableAnimHide");
        Invoke("disableAnimHide", 1.0f);
    }

    public void disableAnim()
    {
        anim.enabled = false;
    }

    public void disableAnimHide()
    {
        anim.enabled = false;
        for (int i = 0; i < animChild.Length; i++) { animChild[i].enabled = false; }
        canv.alpha = 0;
    }

    public void startAnimChild()
    {
        for (int i = 0; i < animChild.Length; i++) { animChild[i].enabled = true; }
    }
}
