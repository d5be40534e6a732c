using UnityEngine;

public class DelayCarMove : TriggerItem
{
    public float delayCar;
    /// <summary>
    /// Each draw schedules one car move after delayCar seconds; Restart drops a pending one.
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

    public override void Restart()
    {
        base.Restart();
        CancelInvoke("SetDelayCarMove");
    }

    void SetDelayCarMove()
    {
        DrawLineMode.Instance.OnMoveCar();
    }
}
