/*
 * The base trap. Start records the pose and kinematic flag. It can hold the body kinematic for
 * delay seconds before physics takes over. A car, or a CarPartItem pointing at one, that enters
 * the trigger or collides is killed once, with isEnd latched. Restart restores the pose and flag,
 * runs the delay again, clears the latch and then calls RestartCall.
 */
using UnityEngine;

public class TrapItem : TriggerItem
{
    /// <summary>
    /// Public default only; Start overwrites it when a Rigidbody exists.
    /// </summary>
    public bool orgKic = true;

    protected Vector3 orgAngle;
    protected Vector3 orgPos;

    protected Rigidbody rig;

    public float delay;

    /// <summary>
    /// Latch that lets a trap kill only once per run; subclasses also set and clear it.
    /// </summary>
    protected bool isEnd = false;

    /// <summary>
    /// A delegate field: RegisterRestart replaces it outright, while ConstanMove adds to it with
    /// +=.
    /// </summary>
    public System.Action RestartCall;
    // Start is called before the first frame update
    protected virtual void Start()
    {
        orgAngle = transform.eulerAngles;
        orgPos = transform.position;
        rig = GetComponent<Rigidbody>();
        if (rig != null)
        {
            orgKic = rig.isKinematic;
            if (delay > 0)
            {
                rig.isKinematic = true;
                // For example, with delay 2 the body stays frozen for 2 seconds, then DelayUseRig
                // releases it.
                Invoke("DelayUseRig", delay);
            }
        }
    }

    void DelayUseRig()
    {
        rig.isKinematic = false;
    }

    protected override void OnTrigger(CarItem car)
    {
        base.OnTrigger(car);
        isEnd = true;
        // A CarPartItem with no car still ends the trap but kills nothing.
        if (car)
            car.OnDie();
    }


    void OnTriggerEnter(Collider other)
    {
        if(isEnd)
        {
            return;
        }
        CarItem car = other.gameObject.GetComponent<CarItem>();
        if (car != null)
        {
            OnTrigger(car);
            // A CarItem takes precedence; the part lookup runs only when none is found.
            return;
        }
        //判断是否是车体部件
        CarPartItem part = other.gameObject.GetComponent<CarPartItem>();
        if (part)
        {
            OnTrigger(part.car);
        }
    }
    /// <summary>
    /// Same car-then-part check as OnTriggerEnter, for non-trigger contacts.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if(isEnd)
        {
            return;
        }
        CarItem car = collision.gameObject.GetComponent<CarItem>();
        if (car != null)
        {
            OnTrigger(car);
            return;
        }
        //判断是否是车体部件
        CarPartItem part = collision.gameObject.GetComponent<CarPartItem>();
        if (part)
        {
            OnTrigger(part.car);
        }
    }


    public override void Restart()
    {
        base.Restart();
        // Looks up the Rigidbody again. Pose and kinematic flag are restored only when one is
        // present.
        Rigidbody rig = GetComponent<Rigidbody>();
        if (rig != null)
        {
            transform.eulerAngles = orgAngle;
            transform.position = orgPos;
            rig.isKinematic = orgKic;
            // The delay runs again, as at Start.
            if (delay > 0)
            {
                rig.isKinematic = true;
                // Cancels the old timer before starting a new one, so a restart during a pending
                // delay leaves one release, delay seconds from now.
                CancelInvoke("DelayUseRig");
                Invoke("DelayUseRig", delay);
            }
        }
        isEnd = false;
        if(RestartCall!=null)
        {
            // Runs after isEnd is cleared, so listeners see a re-armed trap.
            RestartCall();
        }
    }

    public void RegisterRestart(System.Action ac)
    {
        // A null argument is ignored and leaves any existing listeners in place.
        if(ac!=null)
        {
            RestartCall = ac;
        }
    }


    protected override TriggerType GetTriggerType()
    {
        return TriggerType.Trap;
    }
    
}
