/*
 * Checks the game's state after start-up through the TestGame helper: the loading panels hidden
 * and the saved level and energy shown, the scene-loading progress over time after a level is
 * picked, the language tables, and the screen fitting for several device sizes. Each test starts
 * with its own TestGame.Boot, and the screen test boots again before each fit it reads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void StartLoadsTheSavedLevelBehindTheLoadingScreens()
    {
        TestGame.Boot();
        Assert.False(TestGame.UI<UIPanelLoading>(UIPanelLoading.resName).gameObject.activeSelf);
        UIPanelSceneLoading sceneLoading = TestGame.UI<UIPanelSceneLoading>(UIPanelSceneLoading.resName);
        Assert.False(sceneLoading.gameObject.activeSelf);
        // The panel is already hidden but still reads 100%, so the start-up load is expected to
        // have run to its end inside Boot.
        Assert.Equal("100%", sceneLoading.textProgress.text);
        UIPanelMain main = TestGame.UI<UIPanelMain>(UIPanelMain.resName);
        Assert.Equal("关卡1", main.textLevelName.text);
        // 25 is the starting energy, the same value EnergyTests checks on the player data.
        Assert.Equal("25", main.HpNumsViewText.text);
        Assert.True(AdManager.Instance.IsFinishInit);
        Assert.True(TestGame.Sent("level_in_1"));
        Assert.Same(DrawLineMode.Instance, TestGame.Controller<GameController>(ControllerType.Game).CurGameMode);
    }

    [Fact]
    public void SceneLoadingShowsProgressUntilTheLevelIsReady()
    {
        TestGame.Boot();
        TestGame.Run("click UIPanelMain GoToLevel 2");
        // One frame after the click the panel must be up at 0%, before any clock time passes.
        EngineLoop.Step();
        UIPanelSceneLoading sceneLoading = TestGame.UI<UIPanelSceneLoading>(UIPanelSceneLoading.resName);
        Assert.True(sceneLoading.gameObject.activeSelf);
        Assert.Equal("0%", sceneLoading.textProgress.text);
        // After 0.1 s the progress is at 100% with the panel still up; only after a further second
        // is it gone and level 2 current.
        EngineLoop.Run(0.1f);
        Assert.True(sceneLoading.gameObject.activeSelf);
        Assert.Equal("100%", sceneLoading.textProgress.text);
        EngineLoop.Run(1);
        Assert.False(sceneLoading.gameObject.activeSelf);
        Assert.Equal(2, TestGame.Levels.currentId);
    }

    [Fact]
    public void LocalizationReadsTheLanguageTables()
    {
        TestGame.Boot();
        Assert.Equal("关卡", Config.GetLanguague("关卡"));
        // A key missing from the table comes back unchanged.
        Assert.Equal("no such key", Config.GetLanguague("no such key"));
        new GameObject("English").AddComponent<ResDataManager>().LoadLanguageData(Language.English);
        // Refresh is called before reading the panel, so the check does not rely on the panel
        // redrawing itself when the language changes.
        TestGame.UI<UIPanelMain>(UIPanelMain.resName).Refresh();
        Assert.Equal("Level 1", TestGame.UI<UIPanelMain>(UIPanelMain.resName).textLevelName.text);
        Assert.Equal("The clip is too short", Config.GetLanguague("录屏时间过短"));
    }

    [Fact]
    public void ScreenFittingFollowsTheDeviceScreen()
    {
        TestGame.Boot(width: 1080, height: 2340);
        // At the 750 reference width a 1080 by 2340 screen is 2340 × 750 / 1080 = 1625 units tall,
        // so the scale is 1625 / 1334 ≈ 1.218.
        Assert.Equal(1625f / 1334f, CameraAdjust.fieldScale, 3);
        TestGame.Boot();
        Assert.Equal(1f, CameraAdjust.fieldScale);

        TestGame.Boot(width: 1125, height: 2436);
        RectTransform rect = GameObject.Find("GameManager").GetComponent<RectTransform>();
        // 0.054187194 is 132 / 2436, so a tall 1125 by 2436 screen keeps 132 px at each end, about
        // 72.3 of the 1334 reference units.
        Assert.Equal(new Vector2(0, 0.054187194f * 1334), rect.offsetMin);
        Assert.Equal(new Vector2(0, -0.054187194f * 1334), rect.offsetMax);
        TestGame.Boot(width: 2436, height: 1125);
        rect = GameObject.Find("GameManager").GetComponent<RectTransform>();
        // On the same screen turned sideways the 132 px move to the sides, 132 / 1125 × 1334 ≈
        // 156.5 units, and the bottom keeps 0.056 × 1334 ≈ 74.7.
        Assert.Equal(new Vector2(132f / 1125f * 1334, 0.056f * 1334), rect.offsetMin);
        Assert.Equal(new Vector2(-132f / 1125f * 1334, 0), rect.offsetMax);
    }
}
