/*
 * Component whose public methods receive ad SDK events. It passes reward completion and
 * interstitial show and close on to AdUtils; the other handlers do nothing.
 */
using UnityEngine;

public class UnionSdkAdCallback : MonoBehaviour
{
    public void Init()
    {
        
    }

    private void onRequestPermissionsFail()
    {

    }

    /**
	 * 激励视频完成
	 */
    public void onRewardVideoComplete()
    {
        // Also marks the ad closed in AdUtils, which triggers the reload.
        AdUtils.Rewarded();
    }

    /**
     * 激励视频关闭
     */
    public void onRewardVideoClose()
    {
    }

    /**
     * 激励视频失败
     */
    public void onRewardVideoFail()
    {

    }

    /**
	 * 插屏广告出现
	 */
    public void onInterstitialShow()
    {
        AdUtils.OnFullAdShow();
    }

    /**
	 * 插屏弹窗关闭
	 */
    public void onInterstitialClose()
    {
        // Runs the general hide callback, then any one-shot action from ShowFullAd(Action).
        AdUtils.OnFulladClose();
    }

    //信息流回调 ---------

    /**
     * 渲染成功
     */
    public void onFeedRenderSuccess()
    {

    }

    /**
     * 渲染失败
     */
    public void onFeedRenderFail()
    {
    }

    /**
     * 开屏广告展示
     */
    public void onSplashShow()
    {

    }

    /**
	 * 开屏广告关闭
	 */
    public void onSplashClose()
    {

    }

    /**
     * init 成功
     */
    public void onUnionSdkInitSuccess()
    {
    }
}
