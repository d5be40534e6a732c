/*
 * Teleports a car that enters the trigger to objExit's position. When IsForWard is false, it also
 * flips the car's facing and velocity, so the car leaves going the opposite way.
 */
using UnityEngine;

public class ShuttleItem : TriggerItem
{
    public GameObject objEnter;
    public GameObject objExit;
    public bool IsForWard = true; //前后传送
    bool isTriggered = false;
    protected override void OnTrigger(CarItem car)
    {
        base.OnTrigger(car);
        if (isTriggered)
        {
            return;
        }
        //传送
        isTriggered = true;
        car.transform.position = objExit.transform.position;
        if (!IsForWard)
        {
            car.transform.forward = -1 * car.transform.forward;
            Rigidbody rig = car.GetComponent<Rigidbody>();
            // The velocity is mirrored, e.g. (0,0,5) becomes (0,0,-5), so the car keeps its speed
            // but reverses.
            rig.velocity = (-1) * rig.velocity;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Only a collider carrying CarItem itself counts; car parts are ignored here.
        CarItem car = other.gameObject.GetComponent<CarItem>();
        if (car)
        {
            OnTrigger(car);
            // Cleared right after each teleport, so every new entry teleports again.
            isTriggered = false;
        }
    }

    public override void Restart()
    {
        base.Restart();
        isTriggered = false;
    }

    protected override TriggerType GetTriggerType()
    {
        return TriggerType.Shuttle;
    }
}
