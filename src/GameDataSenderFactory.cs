/*
 * Each call creates and returns a new WonderDataSender as the IDataEvent.
 */
using UnityEngine;

public static class GameDataSenderFactory
{

    public static IDataEvent CreateData()
    {
        return new WonderDataSender();
    }


}
