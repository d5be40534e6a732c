/// <summary>
/// 数据上报统一配置文件
/// </summary>
public static class DataSenderConfig
{
    //进入关卡
    public static readonly string level_in = "level_in_";
    //通过
    public readonly static string level_win = "level_win_";
    //失败
    public readonly static string level_die_ = "level_die_";
    //重新开始
    public readonly static string level_restart = "level_restart_";

    //关卡skip
    public readonly static string ad_level_skip = "ad_level_skip_";
    //关卡提示
    public readonly static string ad_level_tips_ = "ad_level_tips_";

    /// <summary>
    /// Unlike the level and ad keys above, this key has no trailing underscore.
    /// </summary>
    public readonly static string select_in = "select_in";

    //解锁hp广告行为
    public readonly static string ad_hp_add = "ad_hp_add";

    /// <summary>
    /// Paired with ad_hp_add as the second hp-related ad event key.
    /// </summary>
    public readonly static string ad_hp_unlimited = "ad_hp_unlimited";

    /// <summary>
    /// Ends with an underscore, like the level keys.
    /// </summary>
    public readonly static string share = "share_";
}
