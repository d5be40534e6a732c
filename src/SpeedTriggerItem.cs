using UnityEngine;

public class SpeedTriggerItem : TriggerItem
{
    public int speed;
    bool isTrigger = false;
    /// <summary>
    /// Applies the speed once. Only the first car, or car part, to enter counts, until Restart.
    /// </summary>
    protected override void OnTrigger(CarItem car)
    {
        base.OnTrigger(car);
        isTrigger = true;
        car.OnSpeedChange(speed);
    }

    public override void Restart()
    {
        base.Restart();
        isTrigger = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if(isTrigger)
        {
            return;
        }
        CarItem car = other.gameObject.GetComponent<CarItem>();
        if (car != null)
        {
            OnTrigger(car);
        }
        else
        {
            //判断是否是车体部件
            CarPartItem part = other.gameObject.GetComponent<CarPartItem>();
            if (part)
            {
                OnTrigger(part.car);
            }
        }
    }
}
