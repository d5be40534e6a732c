/*
 * A static relay: every message is logged, and it is forwarded only after Init has stored a sink.
 */
using UnityEngine;
/// <summary>
/// 游戏内数据收集
/// </summary>
public class GameDataSender
{
    static IDataEvent dataEvent;
    public static void Init(IDataEvent data)
    {
        dataEvent = data;
        // The sink is stored before its own Init runs.
        data.Init();
    }

    public static void SendEventMsg(string msg)
    {
        Debug.Log($"打点=>{msg}");
        if (dataEvent != null)
        {
            dataEvent.Send(msg);
        }
    }
}
