/*
 * IADPlayer that shows ads through static calls on an Android Java class; loading, banners and
 * splash are empty, and LoadRewardAD reports success. Init reuses or creates a persistent object
 * named unionSdkCallback and adds a UnionSdkAdCallback to it.
 */
using System;
using UnityEngine;

public class W233ADPlayer : IADPlayer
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
        // Each Init call adds another component to that object.
        SdkAdCallback = obj.AddComponent<UnionSdkAdCallback>();
        SdkAdCallback.Init();
        _ajc = new AndroidJavaClass("com.wonder.UnityCall");
    }

    public void LoadBanner()
    {

    }

    public void LoadFullScreenAD()
    {

    }

    public bool LoadRewardAD()
    {
        // True makes AdUtils treat the reward ad as loaded.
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
