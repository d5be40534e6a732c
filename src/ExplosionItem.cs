/*
 * A trap that kills a car on solid contact. If collisionWtihLine is set, touching a LinePoint
 * object restarts the whole DrawLineMode after restartDelay seconds.
 */
using UnityEngine;

public class ExplosionItem : TrapItem
{
    public bool collisionWtihLine;
    public float restartDelay;
    void OnCollisionEnter(Collision collision)
    {
        if (isEnd)
        {
            return;
        }
        CarItem car = collision.gameObject.GetComponent<CarItem>();
        if (car)
        {
            isEnd = true;
            car.OnDie();
        }
        if (collisionWtihLine && collision.gameObject.name.Equals("LinePoint"))
        {
            isEnd = true;
            // isEnd stays set until OnEnd or Restart runs, so later contacts cannot reschedule the
            // restart.
            Invoke("OnEnd", restartDelay);
        }
    }
    public override void Restart()
    {
        // Cancels the pending OnEnd first, so a manual restart is not followed by a second,
        // delayed one.
        CancelInvoke("OnEnd");
        base.Restart();
        isEnd = false;
    }

    void OnEnd()
    {
        DrawLineMode.Instance.Restart();
        isEnd = false;
    }
}
