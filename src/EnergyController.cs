using UnityEngine;

/// <summary>
/// Energy: every level load costs LevelCost; one point comes back every RecoverSeconds while below
/// MaxEnergy, time away included. With HpSystemSwitch 0, or once unlimited, nothing is taken.
/// </summary>
public class EnergyController : IController
{
    public const int MaxEnergy = 30;
    public const int LevelCost = 5;
    public const int RecoverSeconds = 300;
    //看几次广告获得无限体力
    public const int LimitlessAdTimes = 3;

    private PlayerData playerData;
    //本次恢复已过的时间
    private float recoverTimer;

    public ControllerType GetControllerType()
    {
        return ControllerType.Energy;
    }

    public void Init()
    {
        playerData = (GameManager.Instance.GetController(ControllerType.Player) as PlayerController).PlayerData;
        ResumeEnergyTime();
    }

    public bool IsEnergyLimitless
    {
        get { return playerData.IsEnergyLimitless; }
    }

    public string CurEnergy
    {
        get { return playerData.energy.ToString(); }
    }

    private bool IsFree
    {
        get { return Config.BMSConfig.HpSystemSwitch == 0 || playerData.IsEnergyLimitless; }
    }

    public void OnUpdate()
    {
        if (playerData.energy >= MaxEnergy)
        {
            recoverTimer = 0;
            return;
        }
        recoverTimer += Time.deltaTime;
        if (recoverTimer >= RecoverSeconds)
        {
            recoverTimer -= RecoverSeconds;
            playerData.energy++;
            playerData.SaveData();
        }
    }

    /// <summary>
    /// Stores when the running interval began, so the time away can be credited later.
    /// </summary>
    public void SaveEnergyTime()
    {
        playerData.energyTime = Utils.GetSystemTime() - (long)recoverTimer;
        playerData.SaveData();
    }

    /// <summary>
    /// Credits one point for every whole interval since energyTime, up to MaxEnergy, and keeps the rest
    /// as the running interval.
    /// </summary>
    public void ResumeEnergyTime()
    {
        long passed = Utils.GetSystemTime() - playerData.energyTime;
        if (passed < 0)
        {
            passed = 0;
        }
        if (playerData.energy < MaxEnergy)
        {
            playerData.energy = (int)System.Math.Min(MaxEnergy, playerData.energy + passed / RecoverSeconds);
        }
        recoverTimer = playerData.energy < MaxEnergy ? passed % RecoverSeconds : 0;
        playerData.energyTime = Utils.GetSystemTime() - (long)recoverTimer;
        playerData.SaveData();
    }

    public void CostEnergy()
    {
        if (IsFree)
        {
            return;
        }
        playerData.energy = Mathf.Max(0, playerData.energy - LevelCost);
        playerData.SaveData();
    }

    public bool CheckEnergyEnough()
    {
        return IsFree || playerData.energy >= LevelCost;
    }

    public void WatchAdForEnergy()
    {
        playerData.energy += Config.BMSConfig.WatchAdGetHpNums;
        playerData.SaveData();
    }

    public void OnPlayAdLimitless()
    {
        playerData.adCountForLimitess++;
        if (playerData.adCountForLimitess >= LimitlessAdTimes)
        {
            playerData.IsEnergyLimitless = true;
        }
        playerData.SaveData();
    }
}
