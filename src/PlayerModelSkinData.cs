/// <summary>
/// 玩家的皮肤记录
/// </summary>
public class PlayerModelSkinData
{
    public enum SkinState
    {
        Locked,     //未解锁
        Unlocking,  //解锁中
        Unlocked,   //已解锁
        Got,        //已获得
    }

    public int Id;
    public SkinState state;
}
