/*
 * Level-end panel. ShowEnd shows the win or fail group and pops it in with a 0.7 s OutBack scale
 * tween from 0.1. On failure, Update runs an 8-second countdown that empties imageTimeCount. When
 * the countdown runs out, it goes through NoRetry to NextLevel. Retry stops the countdown and
 * shows a reward ad, whose callback restarts the current mode and hides the panel. Init must run
 * first to fetch the controllers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
/// <summary>
/// 关卡结束ui
/// </summary>
public class UIPanelLevelEnd : UIBase
{
    /// <summary>
    /// 成功obj
    /// </summary>
    public GameObject objWin;
    /// <summary>
    /// 失败obj
    /// </summary>
    public GameObject objFail;
    public GameObject objWinChild;
    public GameObject objFailChild;

    /// <summary>
    /// Seconds, since Update adds Time.deltaTime to countTime.
    /// </summary>
    int totalCountTime = 8;
    public Image imageTimeCount;

    bool isLevelWin;

    float countTime;
    bool canCount;

    GameLevelController levelController;
    GameController gameController;
    PlayerController playerController;
    public override void Init()
    {
        base.Init();
        levelController = GameManager.Instance.GetController(ControllerType.GameLevel) as GameLevelController;
        gameController = GameManager.Instance.GetController(ControllerType.Game) as GameController;
        playerController = GameManager.Instance.GetController(ControllerType.Player) as PlayerController;
    }


    /// <summary>
    /// 展示结束界面
    /// </summary>
    /// <param name="isWin"></param>
    public void ShowEnd(bool isWin)
    {
        isLevelWin = isWin;
        objWin.SetActive(isWin);
        objFail.SetActive(!isWin);
        if (!isWin)
        {
            canCount = true;
            // Reset on each failure, so every failure gets the full countdown.
            countTime = 0;
            //显示死亡界面
            objFailChild.transform.localScale = Vector3.one * 0.1f;
            // On failure the inner child is scaled; on a win the outer objWin itself is scaled.
            objFailChild.transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.OutBack);
        }
        else
        {
            //显示胜利界面
            objWin.transform.localScale = Vector3.one * 0.1f;
            objWin.transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.OutBack);
        }

    }
    /// <summary>
    /// 失败倒计时, 结束时放弃重试
    /// </summary>
    void Update()
    {
        if (!canCount)
        {
            return;
        }
        countTime += Time.deltaTime;
        // The fill goes from 1 to 0; e.g. after 2 s it is 1 - 2/8 = 0.75.
        imageTimeCount.fillAmount = 1 - countTime / totalCountTime;
        if (countTime >= totalCountTime)
        {
            // Calls NoRetry, which clears canCount, so it fires once.
            NoRetry();
        }
    }

    /// <summary>
    /// 下一关
    /// </summary>
    public void NextLevel()
    {
        canCount = false;
        // GameEnd returns the info whose Id picks the scene to load.
        var info = levelController.GameEnd();
        gameController.LoadScene(info.Id);
        Hide();
    }

    /// <summary>
    /// 重试
    /// </summary>
    public void Retry()
    {
        // Stopped before the ad so the countdown cannot move to the next level while the ad is
        // showing.
        canCount = false;
        //激励广告
        AdManager.Instance.ShowRewardAd(0, () =>
        {
            // Only inside the ad callback does the level restart and the panel hide.
            levelController.CurrentMode.Restart();
            Hide();
        });


    }

    public void NoRetry()
    {
        canCount = false;
        NextLevel();
    }
}
