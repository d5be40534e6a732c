/*
 * Accepts analytics events and does nothing with them.
 */
using LitJson;
using UnityEngine;

public class TiktokDataSender : IDataEvent
{
    public void Init()
    {

    }

    public void Send(string str)
    {

    }
}
