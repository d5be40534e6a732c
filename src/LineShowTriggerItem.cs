/*
 * Holds this object's rigidbody kinematic from Start until a line is drawn, then lets physics move
 * it.
 */
using UnityEngine;

public class LineShowTriggerItem : MonoBehaviour
{
    Rigidbody rig;
    // Start is called before the first frame update
    void Start()
    {
        rig = GetComponent<Rigidbody>();
        if (rig != null)
        {
            rig.isKinematic = true;
        }
        DrawLineMode.Instance.RegisterDraw(OnTrigger);
        DrawLineMode.Instance.RegisterRestart(OnRestart);
    }

    void OnTrigger()
    {
        if(rig)
        rig.isKinematic = false;
    }
    /// <summary>
    /// Empty, so the body is not made kinematic again after a restart.
    /// </summary>
    void OnRestart()
    {

    }

}
