/*
 * IADPlayer that shows ads by calling static methods on an Android Java object; loading, banners
 * and splash are empty. Init reuses or creates a persistent object named unionSdkCallback to host
 * the UnionSdkAdCallback.
 */
using System;
using UnityEngine;

public class WonderAdPlayer : IADPlayer
{

    public static UnionSdkAdCallback SdkAdCallback;

    private AndroidJavaObject _ajc;

    public void CheckRewardAD()
    {

    }

    public void HideBanner()
    {

    }

    public void Init(bool showSplash)
    {
        GameObject obj = GameObject.Find("unionSdkCallback");
        if (obj == null)
        {
            obj = new GameObject();
            obj.name = "unionSdkCallback";
            UnityEngine.Object.DontDestroyOnLoad(obj);
        }
        SdkAdCallback = obj.AddComponent<UnionSdkAdCallback>();
        SdkAdCallback.Init();
        // This constructs a Java instance rather than wrapping a class, though only static methods
        // are called on it.
        _ajc = new AndroidJavaObject("com.wonder.unionsdk.UnionSdkUtils");
    }

    public void LoadBanner()
    {

    }

    public void LoadFullScreenAD()
    {

    }

    public bool LoadRewardAD()
    {
        // Always reports the reward ad as loaded.
        return true;
    }

    public void ShowBanner()
    {

    }

    public void ShowFullScreenAD()
    {
        _ajc.CallStatic("showInterstitial");
    }

    public void ShowRewardAD(int id)
    {
        _ajc.CallStatic("showRewardVideo");
    }

    public void ShowSplash()
    {

    }
}
