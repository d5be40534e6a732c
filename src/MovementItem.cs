/*
 * Keeps the collider a trigger until a line is drawn, then makes it solid. Restart turns it back
 * into a trigger.
 */
using UnityEngine;

public class MovementItem : TriggerItem
{
    Collider col;
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<Collider>();
    }

    DrawLineMode mode;
    protected override void OnStart()
    {
        base.OnStart();
        mode = DrawLineMode.Instance;
        mode.RegisterDraw(OnDraw);
        // col is filled in Unity's Start, so that must run before Onstart, or this line has
        // nothing to set.
        col.isTrigger = true;
    }

    public void OnDraw()
    {
        col.isTrigger = false;
    }

    public override void Restart()
    {
        base.Restart();
        col.isTrigger = true;
    }
}
