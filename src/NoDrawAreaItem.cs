/*
 * The reverse of a movement item: the child collider is solid until a line is drawn, then becomes
 * a trigger. Restart makes it solid again.
 */
using UnityEngine;

public class NoDrawAreaItem : TriggerItem
{
    Collider col;
    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInChildren also checks this object itself first.
        col = GetComponentInChildren<Collider>();
    }

    DrawLineMode mode;
    protected override void OnStart()
    {
        base.OnStart();
        mode = DrawLineMode.Instance;
        mode.RegisterDraw(OnDraw);
        // Relies on Start having set col before Onstart is called.
        col.isTrigger = false;
    }

    public void OnDraw()
    {
        col.isTrigger = true;
    }

    public override void Restart()
    {
        base.Restart();
        col.isTrigger = false;
    }
}
