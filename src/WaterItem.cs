/*
 * Acts as buoyancy: each physics step a car's collider stays inside the trigger, it pushes the
 * car's Rigidbody up with a force of strength.
 */
using UnityEngine;

public class WaterItem : TriggerItem
{
    public float strength;  //浮力
    protected override void OnTrigger(CarItem car)
    {
        base.OnTrigger(car);
        //浮力
        Rigidbody rig = car.GetComponent<Rigidbody>();

        // AddForce in its default force mode is applied once per physics step, so the upward push
        // grows with how long the car stays in.
        rig.AddForce(Vector3.up * strength);
    }


    private void OnTriggerStay(Collider other)
    {
        CarItem car = other.GetComponent<CarItem>();
        if (car != null)
        {
            OnTrigger(car);
        }
    }
}
