/// <summary>
/// The debug panel, shown at start-up over the game.
/// </summary>
public class UIPanelCheat : UIBase
{
    public static string resName = "UIPanelCheat";
}
