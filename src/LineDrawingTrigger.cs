/*
 * Prepares an object to react when a line is drawn. OnStart records the rigidbody's kinematic flag
 * and pose, and the collider's trigger flag, each only when its IsAlter option is set. OnDraw
 * turns on physics and solid collision. When IsDelayCar is set, OnDraw also schedules
 * DrawLineMode.OnMoveCar after delayCar seconds. Restart puts back what was recorded.
 */
using UnityEngine;

public class LineDrawingTrigger : TriggerItem
{
    [Header("【Tips:是否需要画完线修改刚体状态】")]
    public bool IsAlterRig;
    [Header("【Tips:不需要修改刚体可忽略】")]
    public Rigidbody rig;
    /// <summary>
    /// These defaults are used only if no component was found, and then Restart skips them.
    /// </summary>
    bool orgKic = true;
    bool orgcoll = true;
    [Header("【Tips:是否需要画完线修改碰撞体状态】")]
    public bool IsAlterColl;
    [Header("【Tips:不需要修改碰撞体可忽略】")]
    public Collider coll;
    [Header("【Tips:是否需要小车延迟移动】")]
    public bool IsDelayCar;
    public float delayCar;
    protected Vector3 orgAngle;
    protected Vector3 orgPos;
    DrawLineMode mode;
    bool IsStart = false;
    // Start is called before the first frame update
    protected override void OnStart()
    {
        base.OnStart();
        mode = DrawLineMode.Instance;
        mode.RegisterDraw(OnDraw);
        if (IsAlterRig)
        {
            if (rig == null)
            {
                // Falls back to this object's own components when none is set in the inspector.
                rig = GetComponent<Rigidbody>();
            }
            if (rig != null)
            {
                orgKic = rig.isKinematic;
                orgAngle = rig.transform.eulerAngles;
                orgPos = rig.transform.position;
            }
        }
        if (IsAlterColl)
        {
            if (coll == null)
            {
                coll = GetComponent<Collider>();
            }
            if (coll != null)
            {
                orgcoll = coll.isTrigger;
            }
        }
        if (IsDelayCar)
        {
            // Registered only with IsDelayCar. It pairs with the OnMoveCar call that
            // SetDelayCarMove makes later.
            DrawLineMode.Instance.OnControlCarManual();
        }
    }

    public void OnDraw()
    {
        IsStart = true;
        // Acts on rig and coll whenever they are set, whatever the IsAlter flags say.
        if (rig)
        {
            rig.isKinematic = false;
        }
        if (coll)
        {
            coll.isTrigger = false;
        }

        if (IsDelayCar)
        {
            // Each draw schedules another call; Restart cancels every pending one.
            Invoke("SetDelayCarMove", delayCar);
        }
    }

    /// <summary>
    /// Restores the rigidbody's transform to the pose taken in OnStart and drops a pending car
    /// move.
    /// </summary>
    public override void Restart()
    {
        base.Restart();
        IsStart = false;
        CancelInvoke("SetDelayCarMove");
        if (IsAlterRig && rig != null)
        {
            rig.isKinematic = orgKic;
            rig.transform.eulerAngles = orgAngle;
            rig.transform.position = orgPos;
        }
        if (IsAlterColl && coll != null)
        {
            coll.isTrigger = orgcoll;
        }
    }

    void SetDelayCarMove()
    {
        // A second gate: OnMoveCar is skipped if Restart cleared IsStart before the timer fired.
        if(IsStart)
        {
            DrawLineMode.Instance.OnMoveCar();
        }
    }
}
