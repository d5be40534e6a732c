/*
 * Drives a Rigidbody by setting its velocity every frame while IsAwakeMove is set. In Position
 * mode it moves with EnterVector toward End_B, then with EndVector back toward Start_A, and keeps
 * shuttling. In Rotate mode it spins with EnterVector as angular velocity. If a TrapItem sits on
 * the same object, its restart also resets this mover to its start pose.
 */
using UnityEngine;

public class ConstanMove : MonoBehaviour
{

    public ForceMoveType forceMove;
    public enum ForceMoveType
    {
        Position,
        Rotate,
    }
    public Vector3 EnterVector;
    public Vector3 EndVector;
    public bool IsAwakeMove; //是否直接开始运动
    public Vector3 Start_A;

    public Vector3 End_B;

    /// <summary>
    /// Rotate mode sets this to 2; it only has meaning in Position mode.
    /// </summary>
    private int index = 0; //0往A点 1往B点

    private TrapItem trapItem;

    // Start is called before the first frame update
    void Start()
    {
        InIt();
    }

    void InIt()
    {
        trapItem = GetComponent<TrapItem>();
        if (trapItem)
        {
            // Added with +=, so a later TrapItem.RegisterRestart call, which assigns the delegate,
            // would drop this handler.
            trapItem.RestartCall += Restart;
        }
    }

    /// <summary>
    /// Must be assigned in the inspector; Update uses it whenever IsAwakeMove is true.
    /// </summary>
    public Rigidbody rig;
    // Update is called once per frame
    void Update()
    {
        if (IsAwakeMove)
        {
            switch (forceMove)
            {
                case ForceMoveType.Position:
                    SetPosition();
                    break;
                case ForceMoveType.Rotate:
                    SetRotate();
                    break;
            }
        }
    }

    void SetPosition()
    {
        if (index == 0)
        {
            rig.velocity = EnterVector;
            // With Start_A (0,0,0), End_B (10,0,0), EnterVector (2,0,0) and EndVector (-2,0,0),
            // the body moves along +x until it is within 1 unit of End_B (x > 9). After that it
            // heads back along -x.
            if (Vector3.Distance(End_B, transform.localPosition) < 1)
            {
                index = 1;
            }
        }
        else if (index == 1)
        {
            rig.velocity = EndVector;

            if (Vector3.Distance(Start_A, transform.localPosition) < 1)
            {
                index = 0;
            }
        }
    }

    void SetRotate()
    {
        // The angular velocity is set again every frame, so anything that slows the spin is
        // overridden on the next frame.
        rig.angularVelocity = EnterVector;
        index = 2;
    }

    public void Restart()
    {
        index = 0;
        switch (forceMove)
        {
            case ForceMoveType.Position:
                transform.localPosition = Start_A;
                break;
            case ForceMoveType.Rotate:
                transform.localEulerAngles = Vector3.zero;
                break;
        }
    }
}
