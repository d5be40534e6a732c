/*
 * Boots the game and ticks shared systems. Awake publishes the singleton; Start initializes the
 * SDK and data reporting, loads the JSON tables, builds the controllers, initializes ads, starts
 * the remote config coroutine and starts the game, with later steps using what earlier ones set
 * up. Update ticks ads once they finish initializing and energy every frame, and focus changes and
 * quit save or resume energy time unless NeedClear is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class GameManager : MonoBehaviour
{
    public static Language language = Language.English;
    //                         |------------- = = 游戏调试模式 = = --------------|
    public static bool VipLevelEnable = false;
    //清除数据
    public static bool NeedClear = false;
    public bool NeedSrDebug;
    private static GameManager instance;
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
    }
    //是否是商业化版本
    public bool IsCommercial { get; set; }
    public bool NoAd { get; set; }

    public bool IsGamePause { get; private set; }
    #region 生命周期
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        //初始化平台
        SDKFactory.Init();

        //数据上报
        GameDataSender.Init(GameDataSenderFactory.CreateData());

        //加载策划配置文件
        ResDataManager.Instance.OnLoadData();

        //初始化控制器
        InitController();

        AdManager.Instance.Init("0");

        // Start does not wait for this coroutine before StartGame runs.
        StartCoroutine(BMSConfigData.LoadBMSConfig());

        //开始游戏
        StartGame();
        //增加金币获取方式信息提示
        AddWonderInfo();

        

        

    }

    private void StartGame()
    {
        (GetController(ControllerType.Game) as GameController).StartGame();
    }
    /// <summary>
    /// 增加金币获取方式信息提示
    /// </summary>
    void AddWonderInfo()
    {
        GameObject gameObject = new GameObject("wonderInfo");
        // Made a sibling of this object, or a root object if this one has no parent.
        gameObject.transform.parent = transform.parent;
        gameObject.AddComponent<WonderInfoController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (AdManager.Instance.IsFinishInit)
        {
            AdManager.Instance.AdUpDate(Time.deltaTime);
        }
        energyController.OnUpdate();

    }
    #endregion

    #region Controller
    private List<IController> ControllerList = new List<IController>();
    //初始化控制器
    private void InitController()
    {
        GameController gameController = new GameController();
        LaunchController launchController = new LaunchController();
        PlayerController playerController = new PlayerController();
        GameLevelController gameLevelController = new GameLevelController();
        EnergyController energyController = new EnergyController();        

        ControllerList.Add(gameController);
        ControllerList.Add(launchController);
        ControllerList.Add(playerController);
        ControllerList.Add(gameLevelController);
        ControllerList.Add(energyController);              

        // Init runs in list order, so PlayerController is ready before GameLevelController.Init
        // reads its PlayerData.
        foreach (var item in ControllerList)
        {
            item.Init();
        }

        // Cached for per-frame and lifecycle calls so they skip the GetController search.
        this.gameController = gameController;
        this.energyController = energyController;
    }

    /// <summary>
    /// Linear search returning the first controller of the type; logs an error and returns null if
    /// none is registered.
    /// </summary>
    public IController GetController(ControllerType type)
    {
        for (int i = 0; i < ControllerList.Count; i++)
        {
            if (ControllerList[i].GetControllerType() == type)
            {
                return ControllerList[i];
            }
        }
        Debug.LogError("Can not find controller type =>" + type);
        return null;
    }
    #endregion

    public void PauseGame()
    {
        IsGamePause = true;
    }

    public void ContinueGame()
    {
        IsGamePause = false;
    }

    /// <summary>
    /// 检测鼠标是否在UI上
    /// </summary>
    /// <returns></returns>
    public static bool IsPointOnUI()
    {
        // True only on the frame the first touch begins over a UI object; mouse input and later
        // touch phases give false.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                return EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
            }
        }

        return false;
    }

    private GameController gameController;
    private EnergyController energyController;

    private void OnApplicationFocus(bool focus)
    {
        // With NeedClear set, energy time is neither saved nor resumed.
        if (NeedClear)
            return;

        if (focus)
        {
            // The ?. skips the call if InitController has not run yet.
            energyController?.ResumeEnergyTime();
        }
        else
        {
            energyController?.SaveEnergyTime();
        }
        
    }

    private void OnApplicationQuit()
    {
        if (NeedClear)
            return;

        energyController?.SaveEnergyTime();

        
    }
}
