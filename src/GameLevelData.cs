/// <summary>
/// The player's record of one level, saved inside PlayerData.
/// </summary>
public class GameLevelData
{
    public int InfoId;
    public bool isVip;
    //是否看过提示
    public bool isWatchHelp;
    public bool IsFinish;
    //新关卡提示
    public bool TipsEnable;

    public GameLevelInfo GetInfo()
    {
        return ResDataManager.Instance.GetGameLevelInfo(InfoId);
    }
}
