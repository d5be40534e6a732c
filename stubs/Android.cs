// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass, answering as the publisher's Android SDK
// would: a rewarded video counts as watched, an interstitial shows and closes, UMEvent is logged.
// Also the SDK's WonderInfoController component (empty).
using UnityEngine;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Answer(methodName, args);
        }

        void Answer(string methodName, object[] args)
        {
            switch (methodName)
            {
                case "showRewardVideo":
                    Callback("onRewardVideoComplete");
                    break;
                case "showInterstitial":
                    Callback("onInterstitialShow");
                    Callback("onInterstitialClose");
                    break;
                case "UMEvent":
                    Debug.Log("UMEvent " + (args.Length > 0 ? args[0] : "") + " " + (args.Length > 1 ? args[1] : ""));
                    break;
            }
        }

        // The SDK answers through UnitySendMessage to the object named unionSdkCallback.
        static void Callback(string message)
        {
            GameObject receiver = GameObject.Find("unionSdkCallback");
            if (receiver != null)
            {
                receiver.SendMessage(message);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}

public class WonderInfoController : MonoBehaviour
{
}
