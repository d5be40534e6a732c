/*
 * Drives the energy system through main-panel clicks, focus changes and the engine clock, and
 * checks the counts shown, kept in TestGame.Player and saved as the PlayerData0 record. It covers
 * the +20 ad reward, unlimited energy after three ads, the cost of loading a level, recovery over
 * time up to EnergyController.MaxEnergy, time away credited on return and at a restart from the
 * save, and the HP switch turned off by a config file. Each test starts with TestGame.Boot, and
 * one boots again with the save kept.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EnergyTests
{
    static EnergyController Energy
    {
        get { return TestGame.Controller<EnergyController>(ControllerType.Energy); }
    }

    static UIPanelMain Main
    {
        get { return TestGame.UI<UIPanelMain>(UIPanelMain.resName); }
    }

    static PlayerData Saved()
    {
        return PlayerprefsDataService.GetData<PlayerData>("PlayerData0");
    }

    [Fact]
    public void AnAdAddsTheConfiguredEnergy()
    {
        TestGame.Boot();
        TestGame.Run("click UIPanelMain Show_AddHp");
        Assert.True(Main.AddHpView.activeSelf);
        Assert.Equal("+20", Main.AddHpViewText.text);
        // 25 starting energy + 20 from the ad = 45, read after 0.1 s of frames.
        TestGame.Run("click UIPanelMain Click_AdBtn_AddHp\nwait 0.1");
        Assert.Equal("45", Main.HpNumsViewText.text);
        Assert.False(Main.AddHpView.activeSelf);
        Assert.True(TestGame.Sent("ad_hp_add"));
    }

    [Fact]
    public void ThreeAdsMakeEnergyUnlimited()
    {
        TestGame.Boot();
        TestGame.Player.energy = 0;
        // With no energy, closing the unlimited-energy panel is expected to open the add-energy
        // panel instead.
        TestGame.Run("click UIPanelMain Show_InfinityHp\nclick UIPanelMain CloseInfinityHp");
        Assert.True(Main.AddHpView.activeSelf);
        TestGame.Run("click UIPanelMain CloseAddHp\nclick UIPanelMain Show_InfinityHp");
        Assert.True(Main.InfiniteHpView.activeSelf);
        // Each ad moves the count shown as (n/ 3); the third turns energy unlimited, closes both
        // panels and swaps the two energy texts.
        TestGame.Run("click UIPanelMain Click_AdBtn_InfinityHp\nwait 0.1");
        Assert.Equal("(1/ 3)", Main.InfiniteHpView_Nums.text);
        TestGame.Run("click UIPanelMain Click_AdBtn_InfinityHp\nwait 0.1");
        Assert.Equal("(2/ 3)", Main.InfiniteHpView_Nums.text);
        Assert.False(Energy.IsEnergyLimitless);
        TestGame.Run("click UIPanelMain Click_AdBtn_InfinityHp\nwait 0.1");
        Assert.True(Energy.IsEnergyLimitless);
        Assert.False(Main.InfiniteHpView.activeSelf);
        Assert.False(Main.AddHpView.activeSelf);
        Assert.True(Main.HpNumsViewText2.gameObject.activeSelf);
        Assert.False(Main.HpNumsViewText.gameObject.activeSelf);
        Assert.True(TestGame.Sent("ad_hp_unlimited"));

        // Once energy is unlimited, opening the panel again gives a notice instead.
        TestGame.Run("click UIPanelMain Show_InfinityHp");
        Assert.False(Main.InfiniteHpView.activeSelf);
        Assert.Contains("Notify: 已获得无限体力", GameHost.Show());
        // Loading a level takes nothing while energy is unlimited, so it stays at 0.
        TestGame.Run("click UIPanelMain GoToLevel 2\nwait 1");
        Assert.Equal(0, TestGame.Player.energy);
    }

    [Fact]
    public void LoadsCostEnergyDownToZero()
    {
        TestGame.Boot();
        Assert.Equal(25, TestGame.Player.energy);
        TestGame.Player.energy = 3;
        // 3 is short of the cost of a level, yet the load below still goes ahead and the count
        // stops at 0 instead of going negative.
        Assert.False(Energy.CheckEnergyEnough());
        TestGame.Run("click UIPanelMain GoToLevel 2\nwait 1");
        Assert.Equal("0", Main.HpNumsViewText.text);
    }

    [Fact]
    public void EnergyRecoversOverTimeUpToTheMaximum()
    {
        TestGame.Boot();
        TestGame.Player.energy = EnergyController.MaxEnergy - 1;
        // Just under one recovery period adds nothing; two more seconds add the one missing point,
        // and a further full period adds none past the maximum.
        EngineLoop.Run(EnergyController.RecoverSeconds - 1);
        Assert.Equal(EnergyController.MaxEnergy - 1, TestGame.Player.energy);
        EngineLoop.Run(2);
        Assert.Equal(EnergyController.MaxEnergy, TestGame.Player.energy);
        EngineLoop.Run(EnergyController.RecoverSeconds + 1);
        Assert.Equal(EnergyController.MaxEnergy, TestGame.Player.energy);
    }

    [Fact]
    public void TimeAwayIsCreditedOnReturnAndAtStart()
    {
        TestGame.Boot();
        TestGame.Player.energy = 10;
        // Losing focus writes the save, so the stored record already holds 10.
        TestGame.Run("focus off");
        Assert.Equal(10, Saved().energy);
        // Moving the stamp back by three recovery periods and 10 s makes regaining focus credit
        // exactly three points, 10 + 3 = 13.
        TestGame.Player.energyTime -= 3 * EnergyController.RecoverSeconds + 10;
        TestGame.Run("focus on");
        Assert.Equal(13, TestGame.Player.energy);

        TestGame.Player.energy = 12;
        EngineLoop.Quit();
        PlayerData saved = Saved();
        Assert.Equal(12, saved.energy);
        // The saved stamp is moved back by four periods and written back with InsertData; the Boot
        // with keepSave starts from that record and is expected to end at 11.
        saved.energyTime -= 4 * EnergyController.RecoverSeconds + 10;
        PlayerprefsDataService.InsertData(saved);
        TestGame.Boot(keepSave: true);
        Assert.Equal(11, TestGame.Player.energy);
    }

    [Fact]
    public void WithTheHpSystemOffNothingIsTakenAndTheButtonsMove()
    {
        string config = Path.Combine(Path.GetTempPath(), "drawline-hp-off.json");
        // A config with HpSystemSwitch set to 0, handed to Boot as a file URL.
        File.WriteAllText(config, "{\"HpSystemSwitch\":0}");
        TestGame.Boot(config: "file://" + config);
        Assert.False(Main.HpNumsView.activeSelf);
        Assert.False(Main.ButtomInfiniteHp.activeSelf);
        // With the energy display hidden, the skip and tip buttons sit 115 units to either side of
        // the centre.
        Assert.Equal(new Vector2(115, 0), Main.objBtnSkip.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(-115, 0), Main.ButtomTipBtn.GetComponent<RectTransform>().anchoredPosition);
        int energy = TestGame.Player.energy;
        // Loading a level takes no energy, the unlimited panel stays shut and CheckEnergyEnough
        // holds whatever the count.
        TestGame.Run("click UIPanelMain GoToLevel 2\nwait 1\nclick UIPanelMain Show_InfinityHp");
        Assert.Equal(energy, TestGame.Player.energy);
        Assert.False(Main.InfiniteHpView.activeSelf);
        Assert.True(Energy.CheckEnergyEnough());
    }
}
