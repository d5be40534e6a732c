/*
 * Presses once: the first car, car part or object named LinePoint to enter the trigger restarts
 * both optional DOTween animations. isTriggered then blocks further presses until Restart, which
 * rewinds both animations and re-arms the button.
 */
using UnityEngine;
using DG.Tweening;
public class ButtonItem : TriggerItem
{
    public DOTweenAnimation ani;
    public DOTweenAnimation targetAni;
    bool isTriggered = false;
    protected override void OnTrigger(CarItem car)
    {
        base.OnTrigger(car);
        if (ani)
        {
            ani.DORestart();
        }
        if (targetAni)
        {
            targetAni.DORestart();
        }
        isTriggered = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // Latch set in OnTrigger; only Restart clears it.
        if(isTriggered)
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
                // A collider named LinePoint also presses the button, even though no CarItem is
                // attached to it.
                if (other.name.Equals("LinePoint"))
                {
                MonoBehaviour.print("LinePointerwe");
                    OnTrigger(car);
                }
            }
    }

    public override void Restart()
    {
        base.Restart();
        if (ani)
        {
            // DORewind puts each tween back at its start without playing it, so the next press
            // replays from the beginning.
            ani.DORewind();
        }
        if (targetAni)
        {
            targetAni.DORewind();
        }
        isTriggered = false;
    }

    protected override TriggerType GetTriggerType()
    {
        return TriggerType.Button;
    }
}
