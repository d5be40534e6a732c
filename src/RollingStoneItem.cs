/*
 * Records the object's pose when OnStart runs and puts it back on Restart, along with the
 * rigidbody's kinematic flag.
 */
using UnityEngine;

public class RollingStoneItem : TriggerItem
{
    bool orgKic = true;
    protected Vector3 orgAngle;
    protected Vector3 orgPos;
    Rigidbody rig;
    public override void Restart()
    {
        base.Restart();
        transform.eulerAngles = orgAngle;
        transform.position = orgPos;
        if(rig)
        rig.isKinematic = orgKic;
    }

    protected override void OnStart()
    {
        base.OnStart();
        orgAngle = transform.eulerAngles;
        orgPos = transform.position;
        // The Rigidbody is fetched once. Later OnStart calls record the pose again but keep the
        // first kinematic flag.
        if (rig == null)
        {
            rig = GetComponent<Rigidbody>();
            orgKic = rig.isKinematic;
        }
    }
}
