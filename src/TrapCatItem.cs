/*
 * A trap that kills the car on contact and freezes its own body. Touching a LinePoint (when
 * collisionWtihLine is set) or any TriggerItem ends the trap. It then restarts DrawLineMode after
 * restartDelay seconds.
 */
using UnityEngine;

public class TrapCatItem : TrapItem
{
    public bool collisionWtihLine;
    public float restartDelay;
    protected override void Start()
    {
        base.Start();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (isEnd)
        {
            return;
        }
        CarItem car = collision.gameObject.GetComponent<CarItem>();
        if(car)
        {
            isEnd = true;
            // rig comes from TrapItem.Start. Freezing it stops the trap from moving after the
            // kill.
            rig.isKinematic = true;
            car.OnDie();
        }
        if (collisionWtihLine && collision.gameObject.name.Equals("LinePoint"))
        {

            isEnd = true;
            Invoke("OnEnd", restartDelay);
        }
        // Any object carrying a TriggerItem, including another trap, also ends this one and
        // schedules a restart.
        if (collision.gameObject != null && collision.gameObject.GetComponent<TriggerItem>())
        {

            isEnd = true;
            Invoke("OnEnd", restartDelay);
        }
    }
    public override void Restart()
    {
        // Cancels the delayed OnEnd so a manual restart does not trigger a second one.
        CancelInvoke("OnEnd");
        rig.isKinematic = true;
        base.Restart();
        isEnd = false;
    }


    void OnEnd() {
        // Frozen before the level restart so the trap does not keep moving through it.
        rig.isKinematic = true;
        DrawLineMode.Instance.Restart();
        isEnd = false;
    }
}
