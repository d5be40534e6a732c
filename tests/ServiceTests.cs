/*
 * Checks the remote config's hidden levels, the rules for rewarded ads, interstitials and banners,
 * event sending and clip recording, driving the engine clock through EngineLoop to cross time
 * limits. BannerCountingAdPlayer implements IADPlayer with empty methods and only counts
 * ShowBanner calls, so banner decisions can be seen, and Shown counts interstitials by the log
 * line written when one plays.
 */
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    class BannerCountingAdPlayer : IADPlayer
    {
        public int banners;
        public void Init(bool showSplash) { }
        public bool LoadRewardAD() { return true; }
        public void ShowRewardAD(int id) { }
        public void CheckRewardAD() { }
        public void LoadFullScreenAD() { }
        public void ShowFullScreenAD() { }
        public void LoadBanner() { }
        public void ShowBanner() { banners++; }
        public void HideBanner() { }
        public void ShowSplash() { }
    }

    static int Shown()
    {
        return TestGame.Log.FindAll(line => line == "播放插屏...").Count;
    }

    [Fact]
    public void AGoodRemoteConfigHidesItsLevels()
    {
        string config = Path.Combine(Path.GetTempPath(), "drawline-config.json");
        // HideLevelIds 102 makes NextLevel from level 1 go to 3.
        File.WriteAllText(config, "{\"HideLevelIds\":\"102\"}");
        TestGame.Boot(config: "file://" + config);
        TestGame.Run("touch Car End\nwait 1.5\nclick UIPanelLevelEnd NextLevel\nwait 1");
        Assert.Equal(3, TestGame.Levels.currentId);
    }

    [Fact]
    public void RewardedAdsPayOnTheNextUpdateAndBackOffAfterLoadErrors()
    {
        TestGame.Boot();
        bool paid = false;
        // The reward is paid on the next engine step, not during the call; the step after that the
        // rewarded ad is loaded again.
        AdManager.Instance.ShowRewardAd(0, () => paid = true);
        Assert.False(paid);
        EngineLoop.Step();
        Assert.True(paid);
        EngineLoop.Step();
        Assert.True(AdUtils.RewardVideoAdLoaded);

        // One load error keeps the ad unready at 1.9 seconds but ready by 2.2; six errors in a row
        // keep it unready at 63.9 and ready by 64.2, so the wait grows from 2 seconds to 64, which
        // is 2 doubled five times. Both paid ads add to RewardadCounter, giving 2.
        AdUtils.OnLoadRewardAdError();
        paid = false;
        AdManager.Instance.ShowRewardAd(0, () => paid = true);
        EngineLoop.Run(1.9f);
        Assert.False(paid);
        Assert.False(AdUtils.RewardVideoAdLoaded);
        EngineLoop.Run(0.3f);
        Assert.True(AdUtils.RewardVideoAdLoaded);
        Assert.Equal(2, TestGame.Player.RewardadCounter);

        for (int i = 0; i < 6; i++)
        {
            AdUtils.OnLoadRewardAdError();
        }
        EngineLoop.Run(63.9f);
        Assert.False(AdUtils.RewardVideoAdLoaded);
        EngineLoop.Run(0.3f);
        Assert.True(AdUtils.RewardVideoAdLoaded);

        // After AdUtils.Init a reward shown through AdUtils is paid by calling AdUpDate directly,
        // without the engine loop.
        AdUtils.Init();
        paid = false;
        AdUtils.ShowRewardAd(0, () => paid = true);
        AdUtils.AdUpDate(0);
        Assert.True(paid);
    }

    [Fact]
    public void InterstitialsKeepTheQuietTimeTheIntervalAndTheSwitches()
    {
        TestGame.Boot();
        bool closed = false;
        // Within 10 seconds of boot ShowFullAd plays nothing but still runs the close callback.
        // After 10 seconds one plays and FulladCounter becomes 1, a call straight after is held
        // back, and 10 more seconds allow a second.
        AdManager.Instance.ShowFullAd(() => closed = true);
        Assert.True(closed);
        Assert.Equal(0, Shown());
        EngineLoop.Run(10);
        closed = false;
        AdManager.Instance.ShowFullAd(() => closed = true);
        Assert.Equal(1, Shown());
        Assert.True(closed);
        Assert.Equal(1, TestGame.Player.FulladCounter);
        AdManager.Instance.ShowFullAd();
        Assert.Equal(1, Shown());
        EngineLoop.Run(10);
        AdManager.Instance.ShowFullAd();
        Assert.Equal(2, Shown());

        EngineLoop.Run(10);
        // A load error skips playing but still calls back, NoAd skips it, and the last call, made
        // with the config's interval set to 0, plays the third.
        AdUtils.OnLoadFullAdError();
        closed = false;
        AdManager.Instance.ShowFullAd(() => closed = true);
        Assert.True(closed);
        GameManager.Instance.NoAd = true;
        AdManager.Instance.ShowFullAd();
        GameManager.Instance.NoAd = false;
        Config.InitBMSConfig(JsonMapper.ToObject<BMSConfigData>("{\"ShowFullAd_Interval\":0,\"IsShowBannerAd\":0}"));
        AdManager.Instance.ShowFullAd();
        Assert.Equal(3, Shown());

        BannerCountingAdPlayer player = new BannerCountingAdPlayer();
        // IsShowBannerAd 0 in the config blocks banners; a fresh BMSConfigData lets one through.
        AdUtils.Init(player, false, null, null, null, null);
        AdManager.Instance.ShowBanner();
        Assert.Equal(0, player.banners);
        Config.InitBMSConfig(new BMSConfigData());
        AdManager.Instance.ShowBanner();
        Assert.Equal(1, player.banners);
    }

    [Fact]
    public void TheLevelEndPlaysTheInterstitialThatTheLoadFlagged()
    {
        string config = Path.Combine(Path.GetTempPath(), "drawline-full-ad.json");
        // With ShowFullAdId 2 and FullAdInterval 2, loading level 2 leaves IsNeedFullAd false and
        // loading 3 sets it; the 10-second wait passes the quiet time, so the win plays one
        // interstitial and clears the flag.
        File.WriteAllText(config, "{\"ShowFullAdId\":2,\"FullAdInterval\":2}");
        TestGame.Boot(config: "file://" + config);
        GameController game = TestGame.Controller<GameController>(ControllerType.Game);
        Assert.False(game.IsNeedFullAd);
        TestGame.Run("click UIPanelMain GoToLevel 2\nwait 1");
        Assert.False(game.IsNeedFullAd);
        TestGame.Run("click UIPanelMain GoToLevel 3\nwait 10");
        Assert.True(game.IsNeedFullAd);
        TestGame.Run("touch Car End\nwait 1.5");
        Assert.Equal(1, Shown());
        Assert.False(game.IsNeedFullAd);
    }

    [Fact]
    public void EventsReachTheSdkOnceSendingStarted()
    {
        // An event sent in setup, before the boot, logs "YM not init" and is never logged as sent;
        // after boot SendEventMsg logs the UMEvent line with its JSON, share plus 4 giving
        // share_4.
        TestGame.Boot(setup: () => new WonderDataSender().Send("early"));
        Assert.Contains("YM not init", TestGame.Log);
        Assert.False(TestGame.Sent("early"));
        GameDataSender.SendEventMsg(DataSenderConfig.share + 4);
        Assert.Contains("UMEvent share_4 {\"event\":\"share_4\"}", TestGame.Log);
    }

    [Fact]
    public void ClipsRecordStopAndShare()
    {
        // Recording starts at boot. A win right away shows the notice checked here, hides the
        // share button and keeps recording, which stops only after 30 more seconds; after a
        // 5-second wait the win stops recording, and Share logs share_1 and hides the button.
        TestGame.Boot();
        UIPanelShare share = TestGame.UI<UIPanelShare>(UIPanelShare.UIName);
        Assert.True(TKShareManager.isRecording);
        Assert.True(share.objRecording.activeSelf);
        TestGame.Run("touch Car End\nwait 1.5");
        Assert.Contains("Notify: 录屏时间过短", GameHost.Show());
        Assert.False(share.objShare.activeSelf);
        Assert.True(TKShareManager.isRecording);
        TestGame.Run("wait 30");
        Assert.False(TKShareManager.isRecording);

        TestGame.Boot();
        TestGame.Run("wait 5\ntouch Car End\nwait 1.5");
        share = TestGame.UI<UIPanelShare>(UIPanelShare.UIName);
        Assert.False(TKShareManager.isRecording);
        TestGame.Run("click UIPanelShare Share");
        Assert.True(TestGame.Sent("share_1"));
        Assert.False(share.objShare.activeSelf);
    }
}
