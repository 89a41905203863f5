/*
 * Toggles the world map object and reports whether the new-level notice is running.
 */
using UnityEngine;

public class MapsManager : MonoBehaviour
{
    [SerializeField] GameObject world_map;

    public static MapsManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public void hideWorldMap()
    {
        world_map.SetActive(false);
    }

    public void showWorldMap()
    {
        world_map.SetActive(true);
    }

    /// <summary>
    /// True from NewLevel.showNewLevel until endNewLevel, 1.15 s later.
    /// </summary>
    public bool isMapFlowUpdatingInprogress()
    {
        return NewLevel.Instance.inProgress;
    }
}
