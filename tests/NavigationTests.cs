/*
 * Drives the game through TestGame's newline-separated script commands to check how levels are
 * chosen: stepping back and forward, skipping with an ad, jumping to a typed level, the first-hint
 * ad, the level-select grid and the VIP level offer. Each test starts with TestGame.Boot, which
 * resets the game's statics and, unless told otherwise, the save, so no test inherits another's
 * progress. Results are read back from the level controller, the UI panels, the saved PlayerData0
 * record and the event log that TestGame.Sent searches.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class NavigationTests
{
    /// <summary>
    /// Scans every live SelectLevelLineItem for the one whose level label equals the given text and
    /// returns null when none matches; the level-select test relies on that null to show no cell
    /// exists for level 8.
    /// </summary>
    static SelectLevelLineItem Cell(string level)
    {
        foreach (SelectLevelLineItem cell in Object.FindObjectsOfType<SelectLevelLineItem>())
        {
            if (cell.CurLv.text == level)
            {
                return cell;
            }
        }
        return null;
    }

    [Fact]
    public void NextLastSkipAndGoToLevel()
    {
        TestGame.Boot();
        GameObject skip = TestGame.UI<UIPanelMain>(UIPanelMain.resName).objBtnSkip;
        Assert.False(skip.activeSelf);
        // LastLevel on the first level leaves the current id at 1, and after the 11-second wait
        // the skip button, hidden at boot, is showing.
        TestGame.Run("click UIPanelMain LastLevel\nwait 11");
        Assert.Equal(1, TestGame.Levels.currentId);
        Assert.True(skip.activeSelf);
        // NextLevelAD skips by ad: level 1 is expected to count as finished, the game moves to 2
        // and ad_level_skip_1 is logged.
        TestGame.Run("click UIPanelMain NextLevelAD\nwait 1");
        Assert.True(TestGame.Player.GetGLData(1).IsFinish);
        Assert.Equal(2, TestGame.Levels.currentId);
        Assert.True(TestGame.Sent("ad_level_skip_1"));
        TestGame.Run("click UIPanelMain LastLevel\nwait 1");
        Assert.Equal(1, TestGame.Levels.currentId);

        // RemoveLevels takes a comma-separated id list; with 102 and 103 removed, winning level 1
        // and pressing NextLevel lands on 4, and LastLevel from 4 returns straight to 1.
        TestGame.Levels.RemoveLevels("102,103");
        TestGame.Run("touch Car End\nwait 1.5\nclick UIPanelLevelEnd NextLevel\nwait 1");
        Assert.Equal(4, TestGame.Levels.currentId);
        TestGame.Run("click UIPanelMain LastLevel\nwait 1");
        Assert.Equal(1, TestGame.Levels.currentId);
        // After a second RemoveLevels call naming only 104, NextLevel from 1 reaches 2 again.
        TestGame.Levels.RemoveLevels("104");
        TestGame.Run("click UIPanelMain NextLevel\nwait 1");
        Assert.Equal(2, TestGame.Levels.currentId);
        // At level 7, the highest the save holds, NextLevel leaves the current id unchanged.
        TestGame.Run("click UIPanelMain GoToLevel 7\nwait 1\nclick UIPanelMain NextLevel\nwait 1");
        Assert.Equal(7, TestGame.Levels.currentId);

        TestGame.Run("click UIPanelMain GoToLevel 3\nwait 1");
        Assert.Equal(3, TestGame.Levels.currentId);
        // The input field is emptied so the bare GoToLevel runs with no text; neither it nor a
        // non-numeric argument may move the game off level 3.
        TestGame.UI<UIPanelMain>(UIPanelMain.resName).field.text = "";
        TestGame.Run("click UIPanelMain GoToLevel\nwait 1");
        TestGame.Run("click UIPanelMain GoToLevel abc\nwait 1");
        Assert.Equal(3, TestGame.Levels.currentId);
    }

    [Fact]
    public void TheFirstHintCostsAnAdAndIsRemembered()
    {
        TestGame.Boot();
        UIPanelMain main = TestGame.UI<UIPanelMain>(UIPanelMain.resName);
        Assert.True(main.objHelpAd.activeSelf);
        TestGame.Run("click UIPanelMain ShowTips");
        Assert.False(main.objHelp.activeSelf);
        TestGame.Run("wait 0.1");
        Assert.True(main.objHelp.activeSelf);
        Assert.False(main.objHelpAd.activeSelf);
        Assert.Equal("level1", main.rawImageHelp.texture.name);
        Assert.True(TestGame.Sent("ad_level_tips_1"));
        Assert.True(PlayerprefsDataService.GetData<PlayerData>("PlayerData0").GetGLData(1).isWatchHelp);

        // With the log cleared, reopening the hint shows it at once and logs no second ad event,
        // since the saved isWatchHelp marks it as watched.
        TestGame.Log.Clear();
        TestGame.Run("click UIPanelMain HideTips");
        Assert.False(main.objHelp.activeSelf);
        TestGame.Run("click UIPanelMain ShowTips");
        Assert.True(main.objHelp.activeSelf);
        TestGame.Run("wait 0.1");
        Assert.False(TestGame.Sent("ad_level_tips_1"));
    }

    [Fact]
    public void LevelSelectShowsFinishedCurrentAndLockedCells()
    {
        TestGame.Boot();
        // Finishing levels 1 and 2 makes 3 the current checkpoint: finished cells are unlocked
        // without the marker, 3 is unlocked and marked, 4 to 7 are locked and no cell exists for
        // 8.
        TestGame.Player.FinishLevel(1);
        TestGame.Player.FinishLevel(2);
        TestGame.Run("click UIPanelMain Click_Return\nwait 0.1");
        Assert.True(TestGame.Sent("select_in"));
        Assert.True(TestGame.UI<UIPanelSelectLevel>("UIPanelSelectLevel").gameObject.activeSelf);
        Assert.False(Cell("1").Lock.activeSelf);
        Assert.False(Cell("1").CurCheckpoint.activeSelf);
        Assert.True(Cell("3").CurCheckpoint.activeSelf);
        Assert.False(Cell("3").Lock.activeSelf);
        Assert.True(Cell("4").Lock.activeSelf);
        Assert.True(Cell("7").Lock.activeSelf);
        Assert.Null(Cell("8"));

        // The cell command presses a button on the cell with that label; Click_Skip loads level 3
        // and closes the select panel.
        TestGame.Run("cell 3 Click_Skip\nwait 1");
        Assert.Equal(3, TestGame.Levels.currentId);
        Assert.False(TestGame.UI<UIPanelSelectLevel>("UIPanelSelectLevel").gameObject.activeSelf);

        // Counts level_in_ events first so the test can show that Click_CurLevel on the level
        // already loaded does not load it again: it restarts it, logging level_restart_3 and
        // removing the drawn line.
        int loads = TestGame.Log.FindAll(line => line.StartsWith("UMEvent level_in_")).Count;
        TestGame.Run("draw 100,550 200,550 300,550\nclick UIPanelMain Click_Return\nwait 0.1\ncell 3 Click_CurLevel\nwait 1");
        Assert.Equal(loads, TestGame.Log.FindAll(line => line.StartsWith("UMEvent level_in_")).Count);
        Assert.True(TestGame.Sent("level_restart_3"));
        Assert.Null(GameObject.Find("Line"));
    }

    [Fact]
    public void VipLevelIsOfferedAfterVipTimesLevels()
    {
        string config = Path.Combine(Path.GetTempPath(), "drawline-vip.json");
        // VipTimes is 1 in this config, but the first boot leaves GameManager.VipLevelEnable off,
        // so two wins simply reach level 3.
        File.WriteAllText(config, "{\"VipGameIds\":\"201\",\"VipTimes\":1,\"VipCloseFulllAd\":1,\"ShowFullAdId\":99}");
        string twoWins = "touch Car End\nwait 1.5\nclick UIPanelLevelEnd NextLevel\nwait 1\ntouch Car End\nwait 1.5\nclick UIPanelLevelEnd NextLevel\nwait 1";
        TestGame.Boot(config: "file://" + config);
        TestGame.Run(twoWins);
        Assert.Null(TestGame.Levels.CurrentVipLevelData);
        Assert.Equal(3, TestGame.Levels.currentId);

        // setup runs after the statics reset and before the boot, so the flag set there survives
        // it; now two wins open the VIP panel for the level with InfoId 7, load its render texture
        // and keep the current id at 2.
        TestGame.Boot(config: "file://" + config, setup: () => GameManager.VipLevelEnable = true);
        TestGame.Run(twoWins);
        UIPanelVip vip = TestGame.UI<UIPanelVip>("UIPanelVip");
        Assert.True(vip.gameObject.activeSelf);
        Assert.Equal("Cross the lake in one line", vip.levelDetailTxt.text);
        Assert.NotNull(ResManager.Instance.GetObject("RT/vipRt"));
        Assert.Equal(7, TestGame.Levels.CurrentVipLevelData.InfoId);
        Assert.Equal(2, TestGame.Levels.currentId);
        TestGame.Run("draw 100,550 200,550 300,550\nwait 0.3");
        Assert.Null(GameObject.Find("Line"));
        TestGame.Log.Clear();
        // The 10-second wait passes the interstitial quiet time measured in ServiceTests, so
        // giving up plays one, clears the VIP level and moves to 3.
        TestGame.Run("wait 10\nclick UIPanelVip GiveUp\nwait 1");
        Assert.Contains("播放插屏...", TestGame.Log);
        Assert.Null(TestGame.Levels.CurrentVipLevelData);
        Assert.Equal(3, TestGame.Levels.currentId);

        // The next win offers the VIP level again; after Play the panel is gone, a stroke sets the
        // car off and the win is logged under id 7.
        TestGame.Run("touch Car End\nwait 1.5\nclick UIPanelLevelEnd NextLevel\nwait 1");
        Assert.Equal(7, TestGame.Levels.CurrentVipLevelData.InfoId);
        TestGame.Run("click UIPanelVip Play\nwait 0.1\ndraw 100,550 200,550 300,550\nwait 0.3");
        Assert.Null(TestGame.UI<UIPanelVip>("UIPanelVip"));
        Assert.True(GameObject.Find("Car").transform.position.x > 0);
        TestGame.Run("touch Car End\nwait 1.5");
        Assert.True(TestGame.Sent("level_win_7"));

        // Skipping to level 4 from the select screen drops the VIP level and its panel, and both
        // the level name and the saved currentGameLevel show 4.
        TestGame.Run("click UIPanelMain Click_Return\nwait 0.1\ncell 4 Click_Skip\nwait 1");
        Assert.Null(TestGame.Levels.CurrentVipLevelData);
        Assert.Null(TestGame.UI<UIPanelVip>("UIPanelVip"));
        Assert.Equal("关卡4", TestGame.UI<UIPanelMain>(UIPanelMain.resName).textLevelName.text);
        Assert.Equal(4, PlayerprefsDataService.GetData<PlayerData>("PlayerData0").currentGameLevel);
    }
}
