using System;

/// <summary>
/// 全局事件
/// </summary>
public static class GlobalEvent
{
    //VIP页面关闭后开始VIP关卡
    public static Action OnVipPanelClose;
}
