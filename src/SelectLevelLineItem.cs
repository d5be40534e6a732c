/*
 * Shows one numbered cell in the level-select grid and loads that level when clicked. SetData
 * fills the labels and the current-level and lock markers, and InIt must run first, because both
 * click handlers call the stored GameController.
 */
using UnityEngine;
using UnityEngine.UI;
using SuperScrollView;

public class SelectLevelLineItem : MonoBehaviour
{
    public Text Lv;
    public Text CurLv;
    public GameObject CurCheckpoint;
    public GameObject Lock;

    GameController gameController;

    public void SetData(string lv, bool IsCurLevel, bool IsLock)
    {
        Lv.text = lv;
        CurLv.text = lv;
        // SetActive is called only when the wanted state differs from the current one.
        if (CurCheckpoint.activeSelf != IsCurLevel)
        {
            CurCheckpoint.SetActive(IsCurLevel);
        }
        if (Lock.activeSelf != IsLock)
        {
            Lock.SetActive(IsLock);
        }
    }
    public void InIt(GameController _gameController)
    {
        gameController = _gameController;
    }


     //正常跳到一关
    public void Click_Skip()
    {
        (UIManager.GetInstance().GetUI("UIPanelSelectLevel") as UIPanelSelectLevel).GetlevelController().SkipLevel();
        // The level id is parsed back out of the CurLv label, so SetData must have written a plain
        // integer there or int.Parse throws.
        gameController.LoadScene(int.Parse(CurLv.text));
        UIManager.GetInstance().GetUI("UIPanelSelectLevel").Hide();
    }

     //回到当前关卡
    public void Click_CurLevel()
    {
        UIPanelSelectLevel panelSelectLevel = UIManager.GetInstance().GetUI("UIPanelSelectLevel") as UIPanelSelectLevel;
        // Clicking the level already being played restarts it through the main panel instead of
        // skipping and reloading the scene.
        if (panelSelectLevel.GetlevelController().currentId == int.Parse(CurLv.text))
        {
            UIPanelMain.Instance.Restart();
        }
        else
        {
            panelSelectLevel.GetlevelController().SkipLevel();
            gameController.LoadScene(int.Parse(CurLv.text));
        }
        panelSelectLevel.Hide();    
    }
}
