/*
 * Loads the JSON data tables once and serves lookups. Awake publishes the singleton;
 * GameManager.Start later calls OnLoadData, which reads the bms, language, gamelevel and skin
 * tables through Utils.ReadJsonData into lists and id- or key-indexed dictionaries. Lookups log an
 * error and return null for an unknown level or skin id, and return null quietly for an unknown
 * language key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//策划配置文件管理
public class ResDataManager : MonoBehaviour
{
    //单例
    private static ResDataManager instance;

    private const string JsonUrl = "Json/";

    //读取streaming的中的数据
    public bool NeedReadFromStreamingAssets;

    public static string StreamingAssetsPath
    {
        get
        {
            return Application.streamingAssetsPath;
        }
    }

    public static ResDataManager Instance
    {
        get
        {
            return instance;
        }
    }

    //特么的用来读游戏关卡的表
    [HideInInspector]
    public bool IsGuankaLoad;

    void Awake()
    {
        instance = this;
    }

    public void OnLoadData()
    {
        // The dictionaries are never cleared, so a second OnLoadData adds existing keys again and
        // Dictionary.Add throws.
        LoadBms();
        LoadLanguageData(GameManager.language);
		        LoadGameData(JsonUrl + "gamelevel");
		        LoadSkin(JsonUrl + "skin");
    }

    public void LoadJson(string url)
    {
    }



    private void LoadGameData(string url)
    {
        List<GameLevelInfo> Data_list = Utils.ReadJsonData<List<GameLevelInfo>>(url);

        // The list and the dictionary share the same objects, which GetNextLevel relies on when it
        // compares by reference.
        GameLevelList = Data_list;

        for (int i = 0; i < Data_list.Count; i++)
        {
            GameLevelDic.Add(Data_list[i].Id, Data_list[i]);
        }

    }

    private void LoadSkin(string url)
    {
        List<SkinInfo> Data_list = Utils.ReadJsonData<List<SkinInfo>>(url);

        for (int i = 0; i < Data_list.Count; i++)
        {
            skinDic.Add(Data_list[i].Id, Data_list[i]);
        }

        skinList = Data_list;

    }
    #region 语言

    private Dictionary<string, LanguageInfo> ls = new Dictionary<string, LanguageInfo>();
    public void LoadLanguageData(Language l)
    {
        List<LanguageInfo> Data_list = new List<LanguageInfo>();
        // Any other language leaves the list empty, so no strings load and Config.GetLanguague
        // returns keys unchanged.
        switch (l)
        {
            case Language.Chinese:
                Data_list = Utils.ReadJsonData<List<LanguageInfo>>(JsonUrl + "zh");
                break;
            case Language.English:
                Data_list = Utils.ReadJsonData<List<LanguageInfo>>(JsonUrl + "en");
                break;
            default:
                break;
        }
        for (int i = 0; i < Data_list.Count; i++)
        {
            ls.Add(Data_list[i].Key, Data_list[i]);
        }
    }

    #endregion

    #region BMS
    private void LoadBms()
    {
        // Indexing with 0 throws on an empty table; only the first entry is used.
        var bms = Utils.ReadJsonData<List<BmsInfo>>(JsonUrl + "bms")[0];
        BMSConfigData.info = bms;
    }

    #endregion

    public LanguageInfo GetLanguageInfo(string str)
    {
        if (ls.ContainsKey(str))
        {
            return ls[str];
        }
        return null;
    }
    public GameLevelInfo GetGameLevelInfo(int id)
    {
        if (GameLevelDic.ContainsKey(id))
        {
            return GameLevelDic[id];
        }
        Debug.LogError("No this GameModeInfo ==>" + id);
        return null;
    }

    public SkinInfo GetSkinInfo(int id)
    {
        if (skinDic.ContainsKey(id))
        {
            return skinDic[id];
        }
        Debug.LogError("No this GetSkinInfo ==>" + id);
        return null;
    }

    public static List<string> SplitStrReturnStr(string s, char c)
    {
        // Split keeps empty pieces: "a,,b" with ',' gives "a", "" and "b".
        string[] currentValue_Arry = s.Split(c);
        List<string> _Values = new List<string>();
        for (int i = 0; i < currentValue_Arry.Length; i++)
        {
            _Values.Add(currentValue_Arry[i]);
        }
        return _Values;
    }

    public static List<int> SplitStrReturnInt(string s, char c)
    {
        string[] currentValue_Arry = s.Split(c);
        List<int> _Values = new List<int>();
        for (int i = 0; i < currentValue_Arry.Length; i++)
        {
            // Throws FormatException on any piece that is not an integer, an empty one included.
            _Values.Add(int.Parse(currentValue_Arry[i]));
        }
        return _Values;
    }
    //获取Json格式的资源
    public static string GetJsonAsset(string assetName)
    {
        // Example: "skin" gives the streaming assets folder followed by "/skin.json".
        return StreamingAssetsPath + "/" + assetName + ".json";
    }


    //关卡配表
    public Dictionary<int, GameLevelInfo> GameLevelDic { get; private set; } = new Dictionary<int, GameLevelInfo>();

    /// <summary>
    /// 游戏关卡的记录
    /// </summary>
    public List<GameLevelInfo> GameLevelList { get; private set; } = new List<GameLevelInfo>();
    
    /// <summary>
    /// 字典
    /// </summary>
    public Dictionary<int, SkinInfo> skinDic { get; private set; } = new Dictionary<int, SkinInfo>();
    /// <summary>
    /// 列表
    /// </summary>
    public List<SkinInfo> skinList { get; private set; } = new List<SkinInfo>();
}
