/*
 * Owns the player's saved PlayerData: Init loads it from PlayerPrefs storage or creates and stores
 * a new record, refreshes the login-day count, then calls OnInit. The other methods read the same
 * PlayerData to query skin unlock states or flag level tips.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static SkinInfo;

public class PlayerController : IController
{
    public ControllerType GetControllerType()
    {
        return ControllerType.Player;
    }

    public PlayerData PlayerData { get; private set; }

    public void Init()
    {
        // With USER_DEFAULT_ID 0 the key is "PlayerData0".
        string playerKey = nameof(PlayerData) + Config.USER_DEFAULT_ID;

        //存储中不存在
        if (!PlayerprefsDataService.IsDataExit(playerKey))
        {
            PlayerData = new PlayerData(Utils.GetSystemTime());

            PlayerprefsDataService.InsertData(PlayerData);
        }
        else
        {
            PlayerData = PlayerprefsDataService.GetData<PlayerData>(playerKey);

            TimeSpan dTime = Utils.GetTimeSpan2(PlayerData.PlayerCreatTime);

            // SetLoginDays runs only when the day count of the span from PlayerCreatTime differs
            // from the stored loginDays.
            if (dTime.Days != PlayerData.loginDays)
            {
                PlayerData.SetLoginDays(dTime.Days);
            }
        }
        PlayerData.OnInit();
        SetPlayerData(PlayerData);
    }

    public void SetPlayerData(PlayerData data)
    {
        PlayerData = data;
    }

    //提示新关卡
    public void SetTipsEnable(int gameId)
    {
        // Flags every level record whose GameId matches, then saves once.
        foreach(var item in PlayerData.levelDataDic)
        {
            if(item.Value.GetInfo().GameId == gameId)
            {
                item.Value.TipsEnable = true;
            }
        }

        PlayerData.SaveData();
    }

    public bool CheckUnlockAllSkin()
    {
        // True only when no skin is Unlocked, Unlocking or Locked; an empty skin list also gives
        // true.
        for (int i = 0; i < PlayerData.skinDataList.Count; i++)
        {
            if (PlayerData.skinDataList[i].state == PlayerModelSkinData.SkinState.Unlocked
                || PlayerData.skinDataList[i].state == PlayerModelSkinData.SkinState.Unlocking
                || PlayerData.skinDataList[i].state == PlayerModelSkinData.SkinState.Locked)
            {
                return false;
            }
        }
        return true;
    }

    public PlayerModelSkinData CheckUnlockedSkin()
    {
        // Returns the first Unlocked skin in list order, or null.
        for (int i = 0; i < PlayerData.skinDataList.Count; i++)
        {
            if (PlayerData.skinDataList[i].state == PlayerModelSkinData.SkinState.Unlocked)
            {
                return PlayerData.skinDataList[i];
            }
        }
        return null;
    }

    public bool CheckAllNoLock()
    {
        // Returns true as soon as any skin is Unlocking or Locked, and false for an empty list.
        for (int i = 0; i < PlayerData.skinDataList.Count; i++)
        {
            if (PlayerData.skinDataList[i].state == PlayerModelSkinData.SkinState.Unlocking 
                || PlayerData.skinDataList[i].state == PlayerModelSkinData.SkinState.Locked)
            {
                return true;
            }
        }
        return false;
    }



}
