using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The draw-a-line mode: the player draws one line per attempt; the line and the level's items
/// decide whether the car reaches the end. Items register their draw and restart callbacks from
/// their own Start, so Instance is set in Awake.
/// </summary>
public class DrawLineMode : BaseGameMode
{
    public static DrawLineMode Instance { get; private set; }

    public CarItem car;
    //终点
    public GameObject objEnd;
    //线上两点的最小间距
    public float pointSpace = 0.2f;

    private List<TriggerItem> items = new List<TriggerItem>();
    private Action drawCall;
    private Action restartCall;

    private GameObject line;
    private Vector3 lastPoint;
    private bool isDrawing;
    //本次已画线
    private bool isDrawn;
    //小车由机关控制出发
    private bool isManualCar;
    //本次已结束
    private bool isEnd;

    void Awake()
    {
        Instance = this;
    }

    public void RegisterDraw(Action ac)
    {
        drawCall += ac;
    }

    public void RegisterRestart(Action ac)
    {
        restartCall += ac;
    }

    public void OnControlCarManual()
    {
        isManualCar = true;
    }

    public void OnMoveCar()
    {
        car.Move();
    }

    /// <summary>
    /// Starts every item of the level. A VIP level waits behind the VIP offer, whose Play starts it.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        items.AddRange(FindObjectsOfType<TriggerItem>());
        foreach (var item in items)
        {
            item.Onstart();
        }
        if (levelController != null && levelController.CurrentVipLevelData != null)
        {
            (UIManager.GetInstance().GetUI(UIPanelSceneLoading.resName) as UIPanelSceneLoading).EndLoading();
            UIManager.GetInstance().ShowUI("UIPanelVip");
            return;
        }
        FinishInit();
    }

    protected override void OnStart()
    {
        base.OnStart();
        TKShareManager.StartRecoding();
    }

    protected override void OnUpdate(float delta)
    {
        base.OnUpdate(delta);
        if (isDrawn || GameManager.IsPointOnUI())
        {
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            isDrawing = true;
            line = new GameObject("Line");
            AddPoint(PointerInWorld());
        }
        else if (isDrawing && Input.GetMouseButton(0))
        {
            AddPoint(PointerInWorld());
        }
        else if (isDrawing && Input.GetMouseButtonUp(0))
        {
            EndLine();
        }
    }

    //指针经相机投到关卡平面(z=0)上的位置
    private Vector3 PointerInWorld()
    {
        Camera cam = Camera.main;
        Vector3 screen = Input.mousePosition;
        screen.z = -cam.transform.position.z;
        return cam.ScreenToWorldPoint(screen);
    }

    private void AddPoint(Vector3 pos)
    {
        pos.z = 0;
        if (line.transform.childCount > 0 && Vector3.Distance(pos, lastPoint) < pointSpace)
        {
            return;
        }
        lastPoint = pos;
        GameObject point = new GameObject("LinePoint");
        point.transform.SetParent(line.transform);
        point.transform.position = pos;
        point.AddComponent<SphereCollider>();
        point.AddComponent<Rigidbody>().isKinematic = true;
    }

    /// <summary>
    /// A line of fewer than two points is dropped. Otherwise the points go to physics, the draw
    /// callbacks run and the car sets off, unless an item controls when it does.
    /// </summary>
    private void EndLine()
    {
        isDrawing = false;
        if (line.transform.childCount < 2)
        {
            Destroy(line);
            return;
        }
        isDrawn = true;
        for (int i = 0; i < line.transform.childCount; i++)
        {
            line.transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = false;
        }
        if (drawCall != null)
        {
            drawCall();
        }
        if (!isManualCar)
        {
            car.Move();
        }
    }

    //重新开始本次
    public override void Restart()
    {
        base.Restart();
        if (line)
        {
            Destroy(line);
        }
        isDrawing = false;
        isDrawn = false;
        isEnd = false;
        foreach (var item in items)
        {
            item.Restart();
        }
        if (restartCall != null)
        {
            restartCall();
        }
        car.ResetCar();
    }

    //正在玩的关卡(VIP关卡或当前关卡)
    private GameLevelInfo PlayingInfo()
    {
        return levelController.CurrentVipLevelData != null ? levelController.CurrentVipLevelData.GetInfo() : levelController.CurrentLevelInfo;
    }

    //小车到达终点
    public void OnCarArrive()
    {
        if (isEnd)
        {
            return;
        }
        isEnd = true;
        GameDataSender.SendEventMsg(DataSenderConfig.level_win + PlayingInfo().GetSendID());
        gameController.FinishLevel();
        gameController.GameEnd(true);
    }

    //小车死亡
    public void OnCarDie()
    {
        if (isEnd)
        {
            return;
        }
        isEnd = true;
        GameDataSender.SendEventMsg(DataSenderConfig.level_die_ + PlayingInfo().GetSendID());
        gameController.GameEnd(false);
    }
}
