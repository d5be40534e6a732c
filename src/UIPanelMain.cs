/*
 * Drives the in-level HUD: the level title, the tap guide on the first level, the skip and tips
 * buttons, and the energy display with its infinite-energy and add-energy popups. Start publishes
 * the component through the static Instance, so other scripts such as the level-select cells can
 * call Restart. Init fetches the controllers that every later method relies on, so it has to run
 * before Refresh or any click handler. StartPlay and EndPlay bracket a timed session that Update
 * uses to reveal the skip button. Reward-ad callbacks change level or energy state and then redraw
 * through Refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanelMain : UIBase
{
    /// <summary>
    /// Set in Start, so Instance stays null until Unity has called Start on this component.
    /// </summary>
    private static UIPanelMain instance;
    public static string resName = "UIPanelMain";
    public static string UIName = "UIPanelMain";
    public static UIPanelMain Instance
    {
        get
        {
            return instance;
        }
    }
    public GameObject objShow;
    public Text textLevelName;

    public GameObject objTips;
    public GameObject objTipsImage;

    public GameObject objCheat;
    public Text textTips;
    public InputField field;
    public GameObject objBtnSkip;

    public GameObject guideFinger;

    public GameObject objHelp;
    public GameObject objHelpBg;
    public RawImage rawImageHelp;
    public GameObject objHelpAd;

    public GameObject HpNumsView;
    public Text HpNumsViewText;
    public Text HpNumsViewText2;
    public GameObject ButtomInfiniteHp;
    public GameObject ButtomTipBtn;

    public GameObject InfiniteHpView;
    public GameObject InfiniteHpView_Content;
    public Text InfiniteHpView_Nums;

    public GameObject AddHpView;
    public GameObject AddHpView_Content;
    public Text AddHpViewText;

    /// <summary>
    /// isPlaying and playTime are written by StartPlay and EndPlay and read by Update; playTime
    /// counts seconds since StartPlay.
    /// </summary>
    private bool isPlaying;

    private float playTime;

    private PlayerController playerController;
    private GameController gameController;
    private GameLevelController levelController;
    private EnergyController energyController;


    private void Start()
    {
        instance = this;
    }
    public override void Init()
    {
        base.Init();
        playerController = GameManager.Instance.GetController(ControllerType.Player) as PlayerController;
        gameController = GameManager.Instance.GetController(ControllerType.Game) as GameController;
        levelController = GameManager.Instance.GetController(ControllerType.GameLevel) as GameLevelController;
        energyController = GameManager.Instance.GetController(ControllerType.Energy) as EnergyController;
        objTips.SetActive(false);
        // With the energy system or infinite energy switched off, the infinite-energy button is
        // hidden and the skip and tips buttons move to x = 115 and -115. The energy counter itself
        // is hidden only when the whole energy system is off.
        if (Config.BMSConfig.HpSystemSwitch == 0 || Config.BMSConfig.InfinityHpSwitch == 0)
        {
            ButtomInfiniteHp.gameObject.SetActive(false);
            objBtnSkip.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(115, 0, 0);
            ButtomTipBtn.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-115, 0, 0);

            if (Config.BMSConfig.HpSystemSwitch == 0)
            {
                HpNumsView.gameObject.SetActive(false);
            }
        }
    }
    public override void Refresh()
    {
        base.Refresh();
        // Repeats Init's layout check, so the bottom row follows the current config on every
        // Refresh.
        if (Config.BMSConfig.HpSystemSwitch == 0 || Config.BMSConfig.InfinityHpSwitch == 0)
        {
            ButtomInfiniteHp.gameObject.SetActive(false);
            objBtnSkip.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(115, 0, 0);
            ButtomTipBtn.transform.GetComponent<RectTransform>().anchoredPosition = new Vector3(-115, 0, 0);

            if (Config.BMSConfig.HpSystemSwitch == 0)
            {
                HpNumsView.gameObject.SetActive(false);
            }
        }
        // The title is the localized prefix from Config.GetLanguague followed by the current level
        // id, for example the prefix plus 5 on level 5.
        textLevelName.text = Config.GetLanguague("关卡") + levelController.currentId;
        // On the level whose info Id is 1, the tap guide appears after a 2 second delay; on any
        // other level it is hidden at once.
        if (levelController.CurrentLevelInfo != null && levelController.CurrentLevelInfo.Id == 1)
        {
            Invoke("ShowFingerAni", 2f);
        }
        else
        {
            guideFinger.SetActive(false);
        }

        if(levelController != null && levelController.CurrentLevelData != null)
        {
            objHelpAd.SetActive(!levelController.CurrentLevelData.isWatchHelp);
        }

        RefreshHp();
    }

    /// <summary>
    /// Run through Invoke from Refresh; the Id check is repeated because the level may have changed
    /// during the 2 second delay.
    /// </summary>
    void ShowFingerAni()
    {
        if (levelController.CurrentLevelInfo != null && levelController.CurrentLevelInfo.Id == 1)
        {
            guideFinger.SetActive(true);
            guideFinger.GetComponent<DOTweenAnimation>().DORestart();
        }
    }

    public void FinishGuide()
    {
        guideFinger.SetActive(false);
    }

    private void Update()
    {
        if (isPlaying)
        {
            playTime += Time.deltaTime;
            // Once playTime reaches RewardBtnCD seconds the skip button is shown; the activeSelf
            // check stops it being set active again on every later frame.
            if (playTime >= Config.BMSConfig.RewardBtnCD && !objBtnSkip.activeSelf)
            {
                objBtnSkip.SetActive(true);
            }
        }

        // On level 1, any release of the primary mouse button ends the guide, even before
        // ShowFingerAni has shown the finger.
        if (Input.GetMouseButtonUp(0) && levelController!=null && levelController.CurrentLevelInfo != null && levelController.CurrentLevelInfo.Id == 1)
        {
            FinishGuide();
        }
    }

    public void NextLevel()
    {
        // The target is read from GetNextLevel first, then SkipLevel runs before LoadScene, the
        // same order used by LastLevel, GoToLevel and the level-select cells.
        GameLevelInfo gameLevel = levelController.GetNextLevel();
        UIManager.GetInstance().Hide("UIPanelShare", true);
        levelController.SkipLevel();
        gameController.LoadScene(gameLevel.Id);
    }

    public void NextLevelAD()
    {
        // Inside the reward callback FinishLevel runs before NextLevel, and the event is sent
        // last, so the id appended to ad_level_skip is read after NextLevel has run.
        AdManager.Instance.ShowRewardAd(0, () => {
            gameController.FinishLevel();
            NextLevel();

            GameDataSender.SendEventMsg(DataSenderConfig.ad_level_skip + levelController.currentId);
        });
    }

    public void LastLevel()
    {
        GameLevelInfo gameLevel = levelController.GetLastLevel();
        levelController.SkipLevel();
        gameController.LoadScene(gameLevel.Id);
    }

    /// <summary>
    /// Only text that parses as a number loads a level; an empty or other field does nothing.
    /// </summary>
    public void GoToLevel()
    {
        // The Unity object check skips the jump when no InputField is assigned.
        if (field)
        {
            int index = 0;
            if (int.TryParse(field.text, out index))
            {
                levelController.SkipLevel();
                gameController.LoadScene(index);
            }
        }
    }
    /// <summary>
    /// ishow starts false, so the first ClickOnShow shows objShow and each later click toggles it.
    /// </summary>
    private bool ishow;
    public void ClickOnShow()
    {
        ishow = !ishow;
        objShow.SetActive(ishow);
    }

    public void StartPlay()
    {
        isPlaying = true;
        playTime = 0;
    }

    public void ShowTips()
    {
        // The first help request on a level is gated behind a reward ad, and the early return
        // keeps the popup closed until the callback runs. The callback sets isWatchHelp and saves
        // player data, so later requests open the help directly.
        if(!levelController.CurrentLevelData.isWatchHelp)
        {
            AdManager.Instance.ShowRewardAd(0, () => {
                objHelpAd.SetActive(false);
                // The help picture is loaded from Resources at "Texture/" plus the scene name in
                // lower case, for example Texture/level05 for a SceneName of Level05.
                rawImageHelp.texture = Resources.Load<Texture>("Texture/" + levelController.CurrentLevelInfo.SceneName.ToLower());
                objHelp.SetActive(true);
                objHelpBg.transform.localScale = Vector3.zero;
                // The popup grows from zero to full size over 0.7 seconds with an OutBack ease,
                // the same animation the energy popups use.
                objHelpBg.transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.OutBack);

                levelController.CurrentLevelData.isWatchHelp = true;
                playerController.PlayerData.SaveData();

                GameDataSender.SendEventMsg(DataSenderConfig.ad_level_tips_ + levelController.currentId);
            });
            return;
        }
       
        objHelpAd.SetActive(false);
        rawImageHelp.texture = Resources.Load<Texture>("Texture/" + levelController.CurrentLevelInfo.SceneName.ToLower());
        objHelp.SetActive(true);
        objHelpBg.transform.localScale = Vector3.zero;
        objHelpBg.transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.OutBack);
    }

    public void HideTips()
    {
        objHelp.SetActive(false);
    }

    public void EndPlay()
    {
        isPlaying = false;
        playTime = 0;
    }

    public void Restart()
    {
        gameController.Restart();
        GameDataSender.SendEventMsg(DataSenderConfig.level_restart + levelController.currentId);
    }

    public void Click_Return()
    {
        UIManager.GetInstance().ShowUI("UIPanelSelectLevel",()=>
        {

        });
        GameDataSender.SendEventMsg(DataSenderConfig.select_in);
    }

    /// <summary>
    /// The second text is shown only while energy is limitless, and is skipped when unassigned;
    /// otherwise the first text shows CurEnergy.
    /// </summary>
    public void RefreshHp()
    {
        if(HpNumsViewText2)
        HpNumsViewText2.gameObject.SetActive(energyController.IsEnergyLimitless);
        HpNumsViewText.gameObject.SetActive(!energyController.IsEnergyLimitless);
        HpNumsViewText.text = energyController.CurEnergy;
    }

    public void Show_InfinityHp()
    {
        // Does nothing with the energy system off, falls back to the add-energy popup when
        // infinite energy is off, and only shows a notice when energy is already limitless.
        if(Config.BMSConfig.HpSystemSwitch == 0)
        {
            return;
        }

        if (Config.BMSConfig.InfinityHpSwitch == 0)
        {
            Show_AddHp();
            return;
        }

        if (energyController.IsEnergyLimitless)
        {
            UIManager.GetInstance().ShowNotify("已获得无限体力");
            return;
        }
        InfiniteHpView.SetActive(true);
        InfiniteHpView_Content.transform.localScale = Vector3.zero;
        InfiniteHpView_Content.transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.OutBack);
    }

    public void Show_AddHp()
    {
        AddHpView.SetActive(true);
        AddHpView_Content.transform.localScale = Vector3.zero;
        AddHpView_Content.transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.OutBack);

        // Shows the configured reward with a plus sign, for example +5 when WatchAdGetHpNums is 5.
        AddHpViewText.text = "+" + Config.BMSConfig.WatchAdGetHpNums;
    }

    public void Click_AdBtn_InfinityHp()
    {
        AdManager.Instance.ShowRewardAd(0, () => {
            energyController.OnPlayAdLimitless();
            // Shows the ads watched out of LimitlessAdTimes, for example (2/ 3). Once energy
            // becomes limitless the popup is closed, and closing it can open the add-energy popup.
            InfiniteHpView_Nums.text ="("+ playerController.PlayerData.adCountForLimitess + "/ " + EnergyController.LimitlessAdTimes + ")";

            if (energyController.IsEnergyLimitless)
            {
                CloseInfinityHp();
            }
            Refresh();

            GameDataSender.SendEventMsg(DataSenderConfig.ad_hp_unlimited);
        });
    }

    public void CloseInfinityHp()
    {
        InfiniteHpView.SetActive(false);

        // The add-energy popup follows whenever CheckEnergyEnough returns false.
        if(!energyController.CheckEnergyEnough())
        {
            Show_AddHp();
        }

    }

    public void CloseAddHp()
    {
        AddHpView.SetActive(false);
    }

    public void Click_AdBtn_AddHp()
    {
        AdManager.Instance.ShowRewardAd(0, () => {
            energyController.WatchAdForEnergy();
            // Refresh redraws the energy counter, and the popup is closed only if it is still
            // open.
            Refresh();

            if (AddHpView.activeSelf)
            {
                AddHpView.SetActive(false);
            }

            GameDataSender.SendEventMsg(DataSenderConfig.ad_hp_add);
        });
    }
}
