/*
 * Decides which level follows the current one and keeps the data of the level in play. GameEnd
 * counts finished levels in PlayerData.VipCounter; once it reaches Config.BMSConfig.VipTimes, VIP
 * levels exist and GameManager.VipLevelEnable is on, it resets the counter and returns the next
 * VIP level, which GetVipLevelInfo takes from VipGameIdList in turn using PlayerData.VipIndex.
 * Otherwise it returns the next level in table order that is not hidden. Both lists come from
 * comma-separated GameId strings, and Init needs the player controller initialized first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameLevelController : IController
{
    public int currentId = 1;
    /// <summary>
    /// GameIds, not level Ids, that GetNextLevel and GetLastLevel skip; RemoveLevels replaces the
    /// whole list.
    /// </summary>
    private List<int> HideIdList = new List<int>();
    /// <summary>
    /// GameIds of VIP levels in play order; InitVipLevels appends to it.
    /// </summary>
    private List<int> VipGameIdList = new List<int>();
    public BaseGameMode CurrentMode { get; private set; }
    public bool IsVipLevel { get; set; }

    //当前VIP关卡数据
    public GameLevelData CurrentVipLevelData { get; private set; }
    //当前普通关卡数据
    public GameLevelData CurrentLevelData { get; private set; }
    //当前关卡配置
    public GameLevelInfo CurrentLevelInfo
    {
        get
        {
            return ResDataManager.Instance.GetGameLevelInfo(currentId);
        }
    }

    private PlayerData playerData;

    public ControllerType GetControllerType()
    {
        return ControllerType.GameLevel;
    }

    public void Init()
    {
        playerData = (GameManager.Instance.GetController(ControllerType.Player) as PlayerController).PlayerData;
    }

    public void SetGameMode(BaseGameMode gameMode)
    {
        CurrentMode = gameMode;
    }
    
    //关卡结束
    public GameLevelInfo GameEnd()
    {
        CurrentVipLevelData = null;
        IsVipLevel = false;
        // Example: with VipTimes 3 and the counter at 0, three normal ends raise it to 3; the
        // fourth end picks a VIP level and resets it to 0.
        if(playerData.VipCounter>=Config.BMSConfig.VipTimes && VipGameIdList.Count>0 && GameManager.VipLevelEnable)
        {
            IsVipLevel = true;
            GameLevelInfo info = GetVipLevelInfo();
            if (info != null)
            {
                GameLevelData gameLevelData = new GameLevelData();
                gameLevelData.InfoId = info.Id;
                gameLevelData.isVip = true;
                CurrentVipLevelData = gameLevelData;
            }
            // The counter resets even when no level matches the VIP GameId; the next normal level
            // is then returned instead.
            playerData.UpdateVipCounter(0);
            if (info != null)
            {
                return info;
            }
        }
        else
        {
            playerData.UpdateVipCounter(playerData.VipCounter + 1);
        }
        IsVipLevel = false;
        return GetNextLevel();
       
    }
    //跳关
    public void SkipLevel()
    {
        // Without VIP data, the next LoadScene treats its level as a normal one.
        CurrentVipLevelData = null;
    }
    //获取下一关的配置
    public GameLevelInfo GetNextLevel()
    {
        // Finds the current level's position in table order (0 if not found) and walks forward
        // past hidden GameIds. The last level returns itself, and so does one that only hidden
        // levels follow.
        GameLevelInfo _info = ResDataManager.Instance.GetGameLevelInfo(currentId);

        int index = 0;

        List<GameLevelInfo> list = ResDataManager.Instance.GameLevelList;

        for (int i = 0; i < list.Count; i++)
        {
            // Compared by reference, which works because GameLevelList and GameLevelDic hold the
            // same objects.
            if (list[i] == _info)
            {
                index = i;
                break;
            }
        }

        GameLevelInfo info = list[index];
        //不是最后一个
        if (index < ResDataManager.Instance.GameLevelList.Count - 1)
        {
            //先要判断看看那些关卡隐藏掉的
            bool _hide = true;
            int curIndex = index;

            index = index + 1;

            while (_hide)
            {
                info = list[index];
                // Example: GameIds A, B, C, D with the current level at B and C hidden: C is
                // skipped and D is returned.
                if (HideIdList.Contains(info.GameId))
                {
                    index = index + 1;

                    if (index > ResDataManager.Instance.GameLevelList.Count - 1)
                    {
                        _hide = false;
                        index = curIndex;
                    }
                }
                else
                {
                    _hide = false;
                }
            }
        }
        info = list[index];

        return info;
    }
    //设置当前关卡数据
    public void SetGameLevelData()
    {
        // Reads the record for currentId from player data; LoadScene calls it right after setting
        // currentId.
        PlayerController _controller = (GameManager.Instance.GetController(ControllerType.Player) as PlayerController);

        CurrentLevelData = _controller.PlayerData.GetGLData(currentId);
    }
    //获取VIP关卡信息
    private GameLevelInfo GetVipLevelInfo()
    {
        // Keeps VipIndex inside the list before it is used as an index below.
        if(playerData.VipIndex>=VipGameIdList.Count())
        {
            playerData.UpdateVipIndex(0);
        }

        foreach (var item in ResDataManager.Instance.GameLevelList)
        {
            // Example: VIP GameIds 7 and 9 with VipIndex 1 pick the first level whose GameId is 9
            // and store 0 as the next index. With no match, null is returned and VipIndex stays as
            // it was.
            if (item.GameId == VipGameIdList[playerData.VipIndex])
            {
                //先记录玩家当前序号
                int index = playerData.VipIndex + 1;
                if(index >= VipGameIdList.Count())
                {
                    index = 0;
                }

                playerData.UpdateVipIndex(index);

                return item;
            }
        }
        return null;

    }
    #region Other
    /// <summary>
    /// Mirrors GetNextLevel going backwards: the first level returns itself, as does one preceded
    /// only by hidden levels.
    /// </summary>
    public GameLevelInfo GetLastLevel()
    {
        GameLevelInfo _info = ResDataManager.Instance.GetGameLevelInfo(currentId);

        int index = 0;

        List<GameLevelInfo> list = ResDataManager.Instance.GameLevelList;

        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] == _info)
            {
                index = i;
                break;
            }
        }

        GameLevelInfo info = list[index];

        if (index >= 1)
        {
            //先要判断看看那些关卡隐藏掉的
            bool _hide = true;
            int curIndex = index;

            index = index - 1;

            while (_hide)
            {
                info = list[index];
                if (HideIdList.Contains(info.GameId))
                {
                    index = index - 1;

                    if (index < 0)
                    {
                        _hide = false;
                        index = curIndex;
                    }
                }
                else
                {
                    _hide = false;
                }
            }
        }
        info = list[index];

        return info;
    }

    //保存隐藏的关卡数据
    public void RemoveLevels(string ids)
    {
        // Null or empty input keeps the previous hidden list.
        if (string.IsNullOrEmpty(ids))
        {
            return;
        }

        string[] currentValue_Arry = ids.Split(',');

        List<int> _Values = new List<int>();

        for (int i = 0; i < currentValue_Arry.Length; i++)
        {
            // int.Parse accepts spaces around a number but throws FormatException on an empty
            // entry, such as the middle one in "3,,4".
            int value = int.Parse(currentValue_Arry[i]);
            _Values.Add(value);
        }

        HideIdList = _Values;
    }
    //初始化VIP关卡数据
    public void InitVipLevels(string ids)
    {
        if (string.IsNullOrEmpty(ids))
        {
            return;
        }

        string[] currentValue_Arry = ids.Split(',');

        for (int i = 0; i < currentValue_Arry.Length; i++)
        {
            int value = int.Parse(currentValue_Arry[i]);
            // Appends, so calling this twice repeats every GameId; null or empty input adds
            // nothing.
            VipGameIdList.Add(value);
        }
        
    }
    #endregion
}
