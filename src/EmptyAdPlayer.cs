/*
 * Implements IADPlayer with no real ads: loading a reward ad always reports success, showing one
 * grants the reward at once through AdUtils.Rewarded, and every other call does nothing.
 */
using UnityEngine;

//空的广告播放器，当不存在有效广告ID时，使用此播放器。
public class EmptyAdPlayer : IADPlayer
{

	#region 接口实现
	public bool LoadRewardAD()
	{
		return true;
	}

	public void ShowRewardAD(int id)
	{
		AdUtils.Rewarded();
	}

	public void Init(bool showSplash)
	{
        
	}

    public void LoadFullScreenAD()
    {

    }

    public void CheckRewardAD()
    {
        
    }

    public void ShowFullScreenAD()
    {
        
    }

    public void ShowBanner()
    {
        
    }

    public void HideBanner()
    {
        
    }

    public void LoadBanner()
    {

    }

    public void ShowSplash()
    {
        
    }
    #endregion
}
