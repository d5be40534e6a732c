/*
 * Base class for level items. Subclasses override OnTrigger, OnStart, Restart and GetTriggerType.
 * The public Onstart is the outside entry that runs OnStart.
 */
using UnityEngine;

public class TriggerItem : MonoBehaviour
{
    public enum TriggerType
    {
        Normal = 1,     //平常
        Trap = 2,    //陷阱类型
        Shuttle = 3,  //传送类型
        Button = 4,  //机关类型
    }


    protected virtual void OnTrigger(CarItem car)
    {

    }

    /// <summary>
    /// Public wrapper so callers outside the hierarchy can start a protected, overridable OnStart.
    /// </summary>
    public void Onstart()
    {
        OnStart();
    }
    protected virtual void OnStart()
    {

    }

    public virtual void Restart()
    {

    }

    protected virtual TriggerType GetTriggerType()
    {
        return TriggerType.Normal;
    }
}
