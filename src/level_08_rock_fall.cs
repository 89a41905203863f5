using UnityEngine;

public class level_08_rock_fall : MonoBehaviour
{
    [SerializeField] Animator anim;

    public void startFall()
    {
        // Switches the animator back on, since stopRocks turns it off and this must undo that
        // before the fall plays.
        anim.enabled = true;
        anim.Play("fall");
    }

    public void stopRocks()
    {
        anim.enabled = false;
    }
}
