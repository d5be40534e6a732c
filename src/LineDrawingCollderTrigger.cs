/*
 * Keeps this object's collider as a trigger until a line is drawn, then makes it solid.
 */
using UnityEngine;

public class LineDrawingCollderTrigger : MonoBehaviour
{
    Collider coll;
    // Start is called before the first frame update
    void Start()
    {
        coll = GetComponent<Collider>();
        if (coll != null)
        {
            coll.isTrigger = true;
        }
        DrawLineMode.Instance.RegisterDraw(OnTrigger);
        DrawLineMode.Instance.RegisterRestart(OnRestart);
    }

    void OnTrigger()
    {
        if(coll)
        coll.isTrigger = false;
    }
    /// <summary>
    /// Empty, so after a restart the collider stays solid.
    /// </summary>
    void OnRestart()
    {

    }

}
