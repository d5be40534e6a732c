/*
 * An IDataEvent whose Init and Send both do nothing.
 */
using UnityEngine;

public class DataEventForEditor : IDataEvent
{
    public void Init()
    {
    }

    public void Send(string str)
    {

    }
}
