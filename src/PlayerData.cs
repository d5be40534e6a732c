using System.Collections.Generic;

/// <summary>
/// The player's save, kept through PlayerprefsDataService. Most changes save at once; PlayLevel's
/// caller saves. LitJson cannot read Dictionary&lt;int, …&gt; keys back, so levelDataDic is keyed
/// by the level id as text.
/// </summary>
public class PlayerData
{
    //存档创建时间
    public long PlayerCreatTime;
    //登录天数
    public int loginDays;
    //当前关卡
    public int currentGameLevel;
    //关卡记录,按配表顺序
    public Dictionary<string, GameLevelData> levelDataDic = new Dictionary<string, GameLevelData>();
    //皮肤记录
    public List<PlayerModelSkinData> skinDataList = new List<PlayerModelSkinData>();

    public int VipCounter { get; private set; }
    public int VipIndex { get; private set; }
    public int RewardadCounter { get; private set; }
    public int FulladCounter { get; private set; }

    //体力
    public int energy;
    //体力开始恢复的时间
    public long energyTime;
    public bool IsEnergyLimitless;
    //无限体力看广告次数
    public int adCountForLimitess;

    public PlayerData()
    {
    }

    /// <summary>
    /// A new save starts at the first level of the table with full energy.
    /// </summary>
    public PlayerData(long creatTime)
    {
        PlayerCreatTime = creatTime;
        energyTime = creatTime;
        energy = EnergyController.MaxEnergy;
        currentGameLevel = ResDataManager.Instance.GameLevelList[0].Id;
    }

    /// <summary>
    /// Adds the levels and skins that the tables have and the save lacks, in table order.
    /// </summary>
    public void OnInit()
    {
        foreach (var info in ResDataManager.Instance.GameLevelList)
        {
            if (!levelDataDic.ContainsKey(info.Id.ToString()))
            {
                GameLevelData data = new GameLevelData();
                data.InfoId = info.Id;
                levelDataDic.Add(info.Id.ToString(), data);
            }
        }
        foreach (var info in ResDataManager.Instance.skinList)
        {
            if (skinDataList.Find(item => item.Id == info.Id) == null)
            {
                PlayerModelSkinData data = new PlayerModelSkinData();
                data.Id = info.Id;
                data.state = info.Id == PrefabsConstant.SkinId ? PlayerModelSkinData.SkinState.Got : PlayerModelSkinData.SkinState.Locked;
                skinDataList.Add(data);
            }
        }
        SaveData();
    }

    public void SaveData()
    {
        PlayerprefsDataService.InsertData(this);
    }

    public void SetLoginDays(int days)
    {
        loginDays = days;
        SaveData();
    }

    public GameLevelData GetGLData(int id)
    {
        GameLevelData data;
        levelDataDic.TryGetValue(id.ToString(), out data);
        return data;
    }

    /// <summary>
    /// Playing a level clears its new-level tip.
    /// </summary>
    public void PlayLevel(int id)
    {
        GameLevelData data = GetGLData(id);
        if (data != null)
        {
            data.TipsEnable = false;
        }
    }

    //通关,解锁下一关
    public void FinishLevel(int id)
    {
        GameLevelData data = GetGLData(id);
        if (data != null)
        {
            data.IsFinish = true;
        }
        SaveData();
    }

    public void UpdateVipCounter(int count)
    {
        VipCounter = count;
        SaveData();
    }

    public void UpdateVipIndex(int index)
    {
        VipIndex = index;
        SaveData();
    }

    public void UpdateRewardadCounter()
    {
        RewardadCounter++;
        SaveData();
    }

    public void UpdateFulladCounter()
    {
        FulladCounter++;
        SaveData();
    }
}
