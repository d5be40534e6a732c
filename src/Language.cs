//游戏语言
public enum Language
{
    /// <summary>
    /// Declaration order gives Chinese the value 0 and English 1.
    /// </summary>
    Chinese,
    English,
}
