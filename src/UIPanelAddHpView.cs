/*
 * A UI panel whose Init only fetches the player, game and level controllers. Refresh adds nothing
 * to the base, Hide just deactivates the object, and UIOnDestory hides it before removing it from
 * the UIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanelAddHpView : UIBase
{
    private PlayerController playerController;
    private GameController gameController;
    private GameLevelController levelController;

    public override void Init()
    {
        base.Init();
        playerController = GameManager.Instance.GetController(ControllerType.Player) as PlayerController;
        gameController = GameManager.Instance.GetController(ControllerType.Game) as GameController;
        levelController = GameManager.Instance.GetController(ControllerType.GameLevel) as GameLevelController;

        OnInIt();
    }

    public override void Refresh()
    {
        base.Refresh();
    }

    public override void Hide()
    {
        gameObject.SetActive(false);
    }

    public override void UIOnDestory()
    {
        Hide();
        UIManager.GetInstance().Remove(this);
    }


    /// <summary>
    /// OnInIt has no body, so Init ends once the controllers are fetched.
    /// </summary>
    private void OnInIt()
    {

    }

}
