/*
 * Holds resource path constants: an animator folder, two folder lists, a skin id, and bone paths
 * from the rig root written in the slash-separated form that Transform.Find takes.
 */
using UnityEngine;
//预制体资源
public static class PrefabsConstant
{
    //动画文件
    public static readonly string AnimatorUrl = "AnimatorController/";

    //SkinId不同  第一个Url文件夹是贴图
    public static readonly string[] Girl_Cloth_Urls = new string[]
    {
        "Charater/girl_02_neiyi_01/",
        "Charater/girl_02_neiyi_02/",

    };
    public static readonly string[] Girl_Chushi_Urls = new string[]
    {
        "Charater/girl/",
        "Charater/girl/",
    };
    public static readonly int SkinId = 1001;

    public static readonly string RightHandPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 R Clavicle/Bip001 R UpperArm/Bip001 R Forearm/Bip001 R Hand";

    public static readonly string HeadPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head";
}
