/*
 * Remote settings with built-in defaults that hold until LoadBMSConfig succeeds. The coroutine
 * downloads JSON from Config.BMSConfigPath and maps the same text twice, into the static BmsInfo
 * and into a fresh BMSConfigData. It installs that instance through Config.InitBMSConfig and then
 * calls BmsRsv. AdManager reads the ad timings and banner flag from the installed instance.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

public class BMSConfigData
{
    /// <summary>
    /// Shared by all instances and filled from the same JSON through the keys channel, appID and
    /// appVersion.
    /// </summary>
    public static BmsInfo info;
    public string Channel { get; private set; } = "Wonder";
    public int IsAuditing { get; private set; } = 0;
    public int IsShowBannerAd { get; private set; } = 1;

    public int ShowFullAdId { get; private set; } = 3;

    public int FullAdInterval { get; private set; } = 1;
    public string HideLevelIds { get; private set; } = "";
    /// <summary>
    /// Seconds between interstitials as checked in AdManager; 0 disables them.
    /// </summary>
    public int ShowFullAd_Interval { get; private set; } = 10;

    public float FullAdFirstCD = 10;//首次播放插屏广告的时间
    //Vip信息
    public string VipGameIds { get; private set; }
    public int VipTimes { get; private set; } = 5;
    public int VipCloseFulllAd { get; private set; }

    public int FullAdRefreshCD { get; private set; } = 5;
    public int RewardBtnCD { get; private set; } = 10;
    public int HpSystemSwitch { get; private set; } = 1;
    public int InfinityHpSwitch { get; private set; } = 1;
    public int WatchAdGetHpNums { get; private set; } = 20;

    /// <summary>
    /// Drops the levels listed in HideLevelIds, hands VipGameIds to the VIP rotation and redraws the
    /// main panel if it is open.
    /// </summary>
    public void BmsRsv()
    {
        ((GameLevelController)GameManager.Instance.GetController(ControllerType.GameLevel)).RemoveLevels(HideLevelIds);
        ((GameLevelController)GameManager.Instance.GetController(ControllerType.GameLevel)).InitVipLevels(VipGameIds);
        UIBase ui = UIManager.GetInstance().GetUI(UIPanelMain.UIName);
        if (ui != null)
        {
            ui.Refresh();
        }
    }

    //加载配置开始
    public static IEnumerator LoadBMSConfig()
    {
        // A good answer fills info and replaces Config.BMSConfig; on a network or HTTP error both
        // keep their previous values.
        using (UnityWebRequest www = UnityWebRequest.Get(Config.BMSConfigPath))
        {
            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.Log(www.error);
            }
            else
            {
                string json = www.downloadHandler.text;
                BMSConfigData.info = JsonMapper.ToObject<BmsInfo>(json);
                // Created through LitJson, so keys absent from the JSON keep the defaults declared
                // above.
                BMSConfigData config = JsonMapper.ToObject<BMSConfigData>(json);
                Config.InitBMSConfig(config);
                // Runs after InitBMSConfig, so the new values are installed before levels are
                // removed and the panel redraws.
                config.BmsRsv();
            }
        }
    }

}

public class BmsInfo
{
    public string channel;
    public string appID;
    public string appVersion;
}
