/*
 * Builds the level-select grid as a virtual list of rows with three level cells each.
 * UnLockcurrentId holds the id of the first unfinished level and is recounted from saved level
 * data whenever it is zero. Hide resets it to zero, so the next Refresh recounts it. Init builds
 * the list; each Refresh recounts, may grow the list, and scrolls near the current level.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using SuperScrollView;

public class UIPanelSelectLevel : UIBase
{

    private PlayerController playerController;
    private GameController gameController;
    private GameLevelController levelController;
    private int UnLockcurrentId = 0;
    private int LevelNums = 10;
    private int InItLevelNums = 100;

    int mItemCountPerRow = 3;
    int mItemTotalCount = 999;
    public LoopListView2 mLoopListView;
    public override void Init()
    {
        base.Init();
        playerController = GameManager.Instance.GetController(ControllerType.Player) as PlayerController;
        gameController = GameManager.Instance.GetController(ControllerType.Game) as GameController;
        levelController = GameManager.Instance.GetController(ControllerType.GameLevel) as GameLevelController;
        InItUnLockcurrentId(true);
        OnInIt();
    }

    public override void Refresh()
    {
        base.Refresh();
        InItUnLockcurrentId(false);
        OnJumpBtnClicked();
    }

    void InItUnLockcurrentId(bool isinit)
    {
        if (UnLockcurrentId == 0)
        {
            // Counts entries in the dictionary's enumeration order up to and including the first
            // unfinished one. With levels 1 and 2 finished and 3 not, the result is 3; if every
            // entry is finished, it equals the entry count.
            foreach (var level in playerController.PlayerData.levelDataDic)
            {
                if (level.Value.IsFinish)
                {
                    UnLockcurrentId += 1;

                }
                else
                {
                    UnLockcurrentId += 1;
                    break;
                }
            }
            // Init passes true because OnInIt builds the list right after; later calls resize the
            // existing list.
            if (!isinit)
            {
                SetListItemTotalCount();
            }
        }
    }


    public override void Hide()
    {
        UnLockcurrentId = 0;
        gameObject.SetActive(false);
    }

    public override void UIOnDestory()
    {
        Hide();
        UIManager.GetInstance().Remove(this);
    }
    //虚拟列表初始化加载
    private void OnInIt()
    {
        // The item count is the unlocked id plus 10, raised to at least 100 and capped at the
        // level count. With id 3 that gives max(13, 100) = 100 items, which is 34 rows because
        // 100/3 = 33 with remainder 1.
        int mInitCount = UnLockcurrentId + LevelNums;
        if (mInitCount < InItLevelNums)
        {
            mInitCount = InItLevelNums;
        }
        mItemTotalCount = mInitCount < ResDataManager.Instance.GameLevelList.Count ? mInitCount : ResDataManager.Instance.GameLevelList.Count;
        int count = mItemTotalCount / mItemCountPerRow;
        if ((mItemTotalCount % mItemCountPerRow) > 0)
        {
            count += 1;
        }
        mLoopListView.InitListView(count, OnGetItemByIndex);
        
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int rowIndex)
    {
        if (rowIndex < 0)
        {
            return null;
        }
        LoopListViewItem2 item = listView.NewListViewItem("RowPrefab");
        SelectLevelLine itemScript = item.GetComponent<SelectLevelLine>();
        // Recounts only when Hide has reset UnLockcurrentId to zero, so rows built after a hide
        // still mark the right level.
        InItUnLockcurrentId(false);
        // The list can hand back a row object it has already used, so the GameController is passed
        // to the cells only the first time.
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
            itemScript.Init(gameController);
        }
        for (int i = 0; i < mItemCountPerRow; ++i)
        {
            // Cells past the total are hidden in the last row. A visible cell's level id is its
            // index plus 1; row 2, slot 0 gives index 6 and level 7. It is marked current when
            // equal to UnLockcurrentId and locked when greater.
            int itemIndex = rowIndex * mItemCountPerRow + i;
            if (itemIndex >= mItemTotalCount)
            {
                itemScript.levelLineItems[i].gameObject.SetActive(false);
                continue;
            }
            itemScript.levelLineItems[i].gameObject.SetActive(true);
            int itemId = itemIndex + 1;
            string lv = itemId + "";
            var IsCurLevel = UnLockcurrentId == itemId;
            var IsLock = itemId > UnLockcurrentId;
            itemScript.levelLineItems[i].SetData(lv, IsCurLevel, IsLock);
        }
        return item;
    }
    //点击跳转当前正在玩的关卡
    private void OnJumpBtnClicked()
    {
        // Targets the row before the current level's row. Example: id 7 sits in row 2, and 7/3=2
        // with remainder 1 gives row 1. For id 6 in row 1, 6/3=2 with remainder 0 gives row 0.
        // Ids 1 to 3 sit in row 0, which has no row before it, so they stay at row 0.
        int row = UnLockcurrentId / mItemCountPerRow;
        int remainder = UnLockcurrentId % mItemCountPerRow;
        row = row > 0 ? remainder == 0 ? row - 2 : row - 1 : row;
        mLoopListView.MovePanelToItemIndex(Math.Max(row, 0), 0f);
    }

    //设置虚拟列表数量
    void SetListItemTotalCount()
    {

        // Only grows the list past the first 100 items. With UnLockcurrentId 95 the total becomes
        // 105, capped at the level count, which is 35 rows.
        if (UnLockcurrentId + LevelNums <= InItLevelNums)
        {
            return;
        }
        mItemTotalCount = UnLockcurrentId + LevelNums;
        if (mItemTotalCount > ResDataManager.Instance.GameLevelList.Count)
        {
            mItemTotalCount = ResDataManager.Instance.GameLevelList.Count;
        }
        int count = mItemTotalCount / mItemCountPerRow;
        if ((mItemTotalCount % mItemCountPerRow) > 0)
        {
            count += 1;
        }
        mLoopListView.SetListItemCount(count, false);
        mLoopListView.RefreshAllShownItem();
    }

    public GameLevelController GetlevelController()
    {
        return levelController;
    }
}
