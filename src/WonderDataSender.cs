/*
 * Sends analytics events to a Java object created in Init; each event name goes both as a plain
 * string and wrapped as JSON under the key event.
 */
using LitJson;
using UnityEngine;

public class WonderDataSender : IDataEvent
{
    private static AndroidJavaObject _ajc;
    public static bool isInited;
    public void Init()
    {
        _ajc = new AndroidJavaObject("com.wonder.common.CommonSdk");
        isInited = true;
    }

    public void Send(string str)
    {
        // Events sent before Init are logged and dropped.
        if (!isInited)
        {
            Debug.LogError("YM not init");
            return;
        }
        JsonData data = new JsonData();
        data["event"] = str;
        _ajc.CallStatic("UMEvent", str, data.ToJson());
        Debug.Log("UMEvent=>" + str);
    }
}
