/*
 * Checks what survives a reboot with keepSave, which resets the game's statics but keeps
 * PlayerPrefs, so only saved data can carry over. It also covers login days counted from the
 * save's creation time, PlayerController's skin checks against the saved skin list, and
 * ResManager's loading and pooling.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void ProgressSurvivesARestart()
    {
        TestGame.Boot();
        // One run that changes several saved values: a hint ad, a 10-second wait past the
        // interstitial quiet time and a win on level 1; after the reboot the level, both level
        // flags and the three counters must read back at 1.
        TestGame.Run("click UIPanelMain ShowTips\nwait 10\ntouch Car End\nwait 1.5\nclick UIPanelLevelEnd NextLevel\nwait 1");
        AdManager.Instance.ShowFullAd();
        EngineLoop.Quit();

        TestGame.Boot(keepSave: true);
        Assert.Equal(2, TestGame.Levels.currentId);
        Assert.Equal("关卡2", TestGame.UI<UIPanelMain>(UIPanelMain.resName).textLevelName.text);
        PlayerData player = TestGame.Player;
        Assert.True(player.GetGLData(1).IsFinish);
        Assert.True(player.GetGLData(1).isWatchHelp);
        Assert.False(player.GetGLData(2).IsFinish);
        Assert.Equal(1, player.VipCounter);
        Assert.Equal(1, player.RewardadCounter);
        Assert.Equal(1, player.FulladCounter);
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, new List<string>(player.levelDataDic.Keys));
    }

    [Fact]
    public void LoginDaysCountWholeDaysSinceTheSaveWasMade()
    {
        TestGame.Boot();
        Assert.Equal(0, TestGame.Player.loginDays);
        // Moving the creation time back 3 days and 100 seconds must read as 3 whole days; SaveData
        // writes it out so the reboot sees it.
        TestGame.Player.PlayerCreatTime -= 3 * 24 * 3600 + 100;
        TestGame.Player.SaveData();
        TestGame.Boot(keepSave: true);
        Assert.Equal(3, TestGame.Player.loginDays);
    }

    [Fact]
    public void SkinChecksFollowTheSavedSkins()
    {
        TestGame.Boot();
        PlayerController controller = TestGame.Controller<PlayerController>(ControllerType.Player);
        List<PlayerModelSkinData> skins = TestGame.Player.skinDataList;
        // The save starts with skins 1001 and 1002; setting the second to Unlocked makes it the
        // skin CheckUnlockedSkin reports and makes CheckAllNoLock false, Unlocking makes
        // CheckAllNoLock true again, and Got makes CheckUnlockAllSkin true.
        Assert.Equal(new[] { 1001, 1002 }, skins.ConvertAll(skin => skin.Id));
        Assert.False(controller.CheckUnlockAllSkin());
        Assert.Null(controller.CheckUnlockedSkin());
        Assert.True(controller.CheckAllNoLock());

        skins[1].state = PlayerModelSkinData.SkinState.Unlocked;
        Assert.Equal(1002, controller.CheckUnlockedSkin().Id);
        Assert.False(controller.CheckAllNoLock());
        Assert.False(controller.CheckUnlockAllSkin());
        skins[1].state = PlayerModelSkinData.SkinState.Unlocking;
        Assert.True(controller.CheckAllNoLock());

        skins[1].state = PlayerModelSkinData.SkinState.Got;
        Assert.True(controller.CheckUnlockAllSkin());
        Assert.False(controller.CheckAllNoLock());
    }

    [Fact]
    public void ResManagerPoolsLoadsAndInstantiatesPooledKeys()
    {
        TestGame.Boot();
        Object first = null, second = null;
        // LoadObjRunWithPool answers on the next engine step, not during the call; a second
        // request for the pooled key calls back at once with the same object.
        ResManager.LoadObjRunWithPool("RT/vipRt", obj => first = obj);
        Assert.Null(first);
        EngineLoop.Step();
        Assert.NotNull(first);
        ResManager.LoadObjRunWithPool("RT/vipRt", obj => second = obj);
        Assert.Same(first, second);
        Assert.Same(first, ResManager.Instance.GetObject("RT/vipRt"));

        bool loaded = false;
        // LoadObjsRun calls back once every listed key has loaded, after which InsObjCheckLoad can
        // instantiate one.
        ResManager.LoadObjsRun(new List<string> { "RowPrefab", "UIPanelCheat" }, () => loaded = true);
        EngineLoop.Step();
        Assert.True(loaded);
        GameObject row = ResManager.InsObjCheckLoad("RowPrefab");
        Assert.NotNull(row);
        Assert.NotNull(ResManager.Instance.GetObject("UIPanelCheat"));

        // A key never loaded gives null and a log line, and Clear empties the pool.
        Assert.Null(ResManager.InsObjCheckLoad("UIPanelVip"));
        Assert.Contains("UIPanelVip=>did not be load", TestGame.Log);
        ResManager.Clear();
        Assert.Null(ResManager.Instance.GetObject("RowPrefab"));
    }
}
