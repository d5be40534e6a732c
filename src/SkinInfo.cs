/// <summary>
/// One row of the skin table. Ids start at PrefabsConstant.SkinId, the skin every player starts with.
/// </summary>
public class SkinInfo
{
    public int Id;
}
