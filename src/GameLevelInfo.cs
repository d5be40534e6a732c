/// <summary>
/// One row of the gamelevel table. Id orders the levels; GameId names the puzzle, so two rows may
/// share it, and HideLevelIds and VipGameIds list GameIds.
/// </summary>
public class GameLevelInfo
{
    public int Id;
    public int GameId;
    public string SceneName;
    //VIP关卡说明
    public string VipDes;

    /// <summary>
    /// 打点用的关卡ID
    /// </summary>
    public string GetSendID()
    {
        return Id.ToString();
    }
}
