/*
 * Offers the current VIP level. Refresh shows its description from CurrentVipLevelData, and Play
 * starts it through GameController after a reward ad. GiveUp hides the panel, may show a
 * full-screen ad, and loads the level returned by GameEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelVip : UIBase
{
    public Text levelDetailTxt;
    public Button giveupBtn;
    public Button playBtn;
    public RawImage rawImage;

    private GameLevelController gameLevelController;
    private GameController gameController;
    public override void Init()
    {
        base.Init();
        gameLevelController = GameManager.Instance.GetController(ControllerType.GameLevel) as GameLevelController;
        gameController = GameManager.Instance.GetController(ControllerType.Game) as GameController;
        giveupBtn.onClick.AddListener(GiveUp);
        playBtn.onClick.AddListener(Play);

        // The pooled RT/vipRt object is requested with an empty callback, so nothing here keeps a
        // reference to it.
        ResManager.LoadObjRunWithPool("RT/vipRt", (rt) => {
        });
    }
    public override void Refresh()
    {
        base.Refresh();
        levelDetailTxt.text = gameLevelController.CurrentVipLevelData.GetInfo().VipDes;
    }
    private void GiveUp()
    {
        UIManager.GetInstance().Hide(this, false);
        if(Config.BMSConfig.VipCloseFulllAd ==1)
        {
            AdManager.Instance.ShowFullAd();
        }
        GameLevelInfo info = gameLevelController.GameEnd();
        gameController.LoadScene(info.Id);
    }
    private void Play()
    {
        AdManager.Instance.ShowRewardAd(0,()=> {
            UIManager.GetInstance().Hide(this,true);
            gameController.VipGameLevelStart();
            // Listeners of OnVipPanelClose are told only after the panel is hidden and the VIP
            // level has started.
            if (GlobalEvent.OnVipPanelClose != null)
            {
                GlobalEvent.OnVipPanelClose();
            }
        });
    }
}
