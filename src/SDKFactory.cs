/// <summary>
/// Init sets the game language to Chinese and does nothing else.
/// </summary>
public class SDKFactory
{

    public static void Init()
    {
        GameManager.language = Language.Chinese;
    }
}
