/// <summary>
/// The level canvas, switched as the menu's is.
/// </summary>
public class CanvSwitchGame : CanvSwitch
{
    public static new CanvSwitchGame Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }
}
