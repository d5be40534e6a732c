using UnityEngine;

public class DelayCarMove : TriggerItem
{
    public float delayCar;
    /// <summary>
    /// Each draw schedules one car move after delayCar seconds.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        DrawLineMode.Instance.OnControlCarManual();
        DrawLineMode.Instance.RegisterDraw(OnDraw);
    }

    public void OnDraw()
    {
        // Invoke goes by method name, so renaming SetDelayCarMove breaks this without an error.
        Invoke("SetDelayCarMove", delayCar);

    }

    void SetDelayCarMove()
    {
        DrawLineMode.Instance.OnMoveCar();
    }
}
