/*
 * Holds the menu sky's animator; startAnimation plays its state named start.
 */
using UnityEngine;

public class SkyFog : MonoBehaviour
{
    [SerializeField] Animator anim;

    public static SkyFog Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void startAnimation()
    {
        anim.Play("start");
    }
}
