/*
 * Runs the level flow from the start screen to a loaded level. StartGame shows the loading panel
 * and calls LoadScene, which first opens a loading scene, then records and saves the level in
 * player data and loads the level scene asynchronously while the loading panel gets its handle.
 * When that finishes, the code decides whether a full-screen ad is due, then OnSceneLoaded passes
 * the current game mode to the one-shot callback registered through SetModeCallback and spends
 * energy. A game mode then moves the state on through SwithToInit and SwithToReady or
 * SwithToStart, and GameEnd and Restart forward to it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.ResourceManagement;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;

public class GameController : IController
{
    //游戏状态
    private enum GameStatus
    {
        load,
        init,
        ready,
        gameing,
        wait
    }
    //游戏模式
    public BaseGameMode CurGameMode { get; private set; }
    //游戏状态
    private GameStatus curGameStatus;
    //重新开始按钮限时弹窗的显示时间
    public float showUnlockTime;
    //是否在游戏中
    public bool isPlaying;
    //是否弹出了VIP页面
    private bool isVipPanelClose;

    /// <summary>
    /// One-shot callback set by SetModeCallback and cleared after OnSceneLoaded invokes it.
    /// </summary>
    private System.Action<BaseGameMode> sceneLoad;
    public ControllerType GetControllerType()
    {
        return ControllerType.Game;
    }

    /// <summary>
    /// Looked up through GameManager on every access, so these return null if that controller is
    /// not registered.
    /// </summary>
    private PlayerController playerController
    {
        get { return (GameManager.Instance.GetController(ControllerType.Player) as PlayerController); }
    }

    private GameLevelController gameLevelController
    {
        get { return (GameManager.Instance.GetController(ControllerType.GameLevel) as GameLevelController); }
    }

    private EnergyController energyController
    {
        get { return (GameManager.Instance.GetController(ControllerType.Energy) as EnergyController); }
    }
    //加载场景中
    public bool IsLoadingScene { get; private set; }

    /// <summary>
    /// Counts completed level loads since start, including levels below ShowFullAdId; it picks
    /// which loads request a full-screen ad.
    /// </summary>
    private int loadSceneCount;

    /// <summary>
    /// Only set to true in this class, when a completed load meets the ad rules in LoadScene.
    /// </summary>
    public bool IsNeedFullAd { get; set; }

    public void Init()
    {
    }

    #region 加载场景
    /// <summary>
    /// Clears CurGameMode first, so a mode registered through SetModeCallback before this call is
    /// lost; it has to be registered afterwards, before the level scene finishes loading.
    /// </summary>
    public  void LoadScene(int id)
    {
        SwitchToLoad();

        GameLevelInfo info = ResDataManager.Instance.GetGameLevelInfo(id);

        IsLoadingScene = true;

        ResManager.LoadSceneRun("LoadingScene", (Scene LoadingScene) =>
        {
            // Runs once the loading scene is in, so the previous level's pooled assets are
            // released before the next level loads.
            ResManager.Clear();
            UIManager.GetInstance().ShowUINoAni(UIPanelSceneLoading.resName, () =>
            {
                UIBase uiLoading = UIManager.GetInstance().GetUI(UIPanelSceneLoading.resName);
                if (uiLoading != null)
                {
                    // A pending VIP level keeps currentId and the player's current level
                    // unchanged; only a normal level is written into player data.
                    if (gameLevelController.CurrentVipLevelData == null)
                    {
                        gameLevelController.currentId = id;
                        gameLevelController.SetGameLevelData();
                        playerController.PlayerData.currentGameLevel = id;
                        playerController.PlayerData.PlayLevel(id);
                    }

                    GameDataSender.SendEventMsg(DataSenderConfig.level_in + info.GetSendID());

                    // Saved before the level scene is requested, so the level entered is stored
                    // whether or not loading completes.
                    playerController.PlayerData.SaveData();

                    UIPanelSceneLoading loading = uiLoading as UIPanelSceneLoading;

                    AsyncOperationHandle<SceneInstance> sceneInstance = ResManager.LoadSceneRunAsyn(info.SceneName);

                    loading.StartLoading(sceneInstance);

                    sceneInstance.Completed += (AsyncOperationHandle<SceneInstance> obj) =>
                    {
                        // The ad check reads loadSceneCount before OnSceneLoaded increments it.
                        // Example: with ShowFullAdId 5 and FullAdInterval 3, a load of level 5 or
                        // later requests an ad when 0, 3, 6 and so on loads have completed before
                        // it; an interval of 0 requests one on every such load.
                        if (id >= Config.BMSConfig.ShowFullAdId)
                        {
                            if(Config.BMSConfig.FullAdInterval == 0)
                            {
                                IsNeedFullAd = true;
                                OnSceneLoaded();
                            }
                            else
                            {                                
                                if (loadSceneCount % Config.BMSConfig.FullAdInterval == 0)
                                {
                                    IsNeedFullAd = true;
                                    OnSceneLoaded();
                                }
                                else
                                {
                                    OnSceneLoaded();
                                }
                            }                            
                        }
                        else
                        {
                            OnSceneLoaded();
                        }
                    };
                }
            });
        });


        
    }
    //场景加载完毕
    private void OnSceneLoaded()
    {
        IsLoadingScene = false;

        // Incremented after the ad check, so the very first load sees a count of 0, which any
        // nonzero interval divides.
        loadSceneCount++;

        // The callback gets CurGameMode as it is now and is then cleared, so a later load runs a
        // callback only if SetModeCallback is called again.
        if (sceneLoad != null)
        {
           sceneLoad(CurGameMode);

            sceneLoad = null;
        }       

        // Energy is spent on every completed level load, reloads included.
        energyController.CostEnergy();
    }
    #endregion

    #region 加载完成
    //切换到加载完成
    private void SwitchToLoad()
    {
        // With the mode null, GameEnd and Restart do nothing until a new mode is set.
        CurGameMode = null;
        curGameStatus = GameStatus.load;
    }
    //切换到初始化
    public void SwithToInit(BaseGameMode baseGameMode)
    {
        curGameStatus = GameStatus.init;
        CurGameMode = baseGameMode;
        CurGameMode.Init();
    }

    /// <summary>
    /// A null callback keeps any callback already registered instead of clearing it.
    /// </summary>
    public void SetModeCallback(BaseGameMode baseGameMode, Action<BaseGameMode> ac)
    {
        CurGameMode = baseGameMode;
        if (ac != null)
        {
            sceneLoad = ac;
        }
    }
    //切换到准备
    public void SwithToReady()
    {
        //设置UIPanelLoading的状态         
        (UIManager.GetInstance().GetUI(UIPanelSceneLoading.resName) as UIPanelSceneLoading).EndLoading();
        SwithToStart();

        UIManager.GetInstance().GetUI(UIPanelMain.resName).Refresh();
    }
    //切换开始游戏
    public void SwithToStart()
    {
        // CurGameMode must already be set through SwithToInit or SetModeCallback; it is null from
        // the start of LoadScene until then.
        curGameStatus = GameStatus.gameing;
        CurGameMode.LevelStart();
        (UIManager.GetInstance().GetUI(UIPanelMain.resName) as UIPanelMain).StartPlay();
    }

    /// <summary>
    /// Starts the level like SwithToStart but without telling the main panel to start play.
    /// </summary>
    public void VipGameLevelStart()
    {
        curGameStatus = GameStatus.gameing;
        CurGameMode.LevelStart();
    }
    #endregion

    #region 游戏开始
    //从初始界面点击开始进行游戏
    public void StartGame()
    {
        isPlaying = false;

        UIManager.GetInstance().ShowUI(UIPanelLoading.resName, () =>
        {
            LoadScene(playerController.PlayerData.currentGameLevel);

            UIPanelLoading.Instance.SetPercent(100);

            UIManager.GetInstance().ShowUI(UIPanelMain.resName);
           
            
        });

        // Set right after ShowUI returns, without waiting for the callback that loads the level.
        isPlaying = true;

        UIManager.GetInstance().ShowUI(UIPanelCheat.resName);
    }

    //重开当前关卡
    public void ReloadCurrentLevel()
    {
        // During a VIP level the VIP level's id is reloaded; LoadScene then leaves currentId alone
        // because CurrentVipLevelData is still set.
        int key = gameLevelController.currentId;
        if(gameLevelController.CurrentVipLevelData!=null)
        {
            key = gameLevelController.CurrentVipLevelData.InfoId;
        }
        LoadScene(key);
    }
    //游戏暂停
    public void GamePause()
    {
        isPlaying = false;
    }
    //游戏继续
    public void GameContinue()
    {
        isPlaying = true;
    }
    //游戏结束 isWin 是否胜利
    public void GameEnd(bool isWin)
    {
        if (CurGameMode != null)
        {
            CurGameMode.EndGame(isWin);
        }
    }
    //游戏重开
    public void Restart()
    {
        if (CurGameMode != null)
        {
            CurGameMode.Restart();
        }
    }

    public void FinishLevel()
    {
        // Records currentId, which stays on the last normal level even while a VIP level plays,
        // since LoadScene does not change it for VIP levels.
        playerController.PlayerData.FinishLevel(gameLevelController.currentId);
    }
    #endregion
}
