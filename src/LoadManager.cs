/*
 * Loads a scene by name, used for restart and for the return to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadManager : MonoBehaviour
{
    public static LoadManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void loadScene(string scene_name)
    {
        SceneManager.LoadScene(scene_name);
    }
}
