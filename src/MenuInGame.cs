using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The level's menu: input on and off, restart, back to the menu, and the checkpoint.
/// </summary>
public class MenuInGame : MonoBehaviour
{
    [SerializeField] GameObject eventSystem;

    public static MenuInGame Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void setupEvent(bool x)
    {
        eventSystem.SetActive(x);
        enabled = x;
    }

    public void loadRestart()
    {
        Time.timeScale = 1;
        LoadManager.Instance.loadScene(SceneManager.GetActiveScene().name);
    }

    public void loadMenu()
    {
        Time.timeScale = 1;
        LoadManager.Instance.loadScene("menu");
    }

    public void checkpointGoAdsAction()
    {
        Time.timeScale = 1;
        AudioManager.Instance.playMusicCheckpoint();
    }

    /// <summary>
    /// The number in the scene's name, level_NN.
    /// </summary>
    public int getLevelIndex()
    {
        return intParse.ParseFast(SceneManager.GetActiveScene().name.Substring("level_".Length));
    }
}
