/// <summary>
/// An ad player. AdUtils drives one player; the player reports loads, shows and rewards back to AdUtils.
/// </summary>
public interface IADPlayer
{
    void Init(bool showSplash);

    /// <summary>
    /// Returns whether a rewarded ad is ready to show.
    /// </summary>
    bool LoadRewardAD();

    void ShowRewardAD(int id);

    void CheckRewardAD();

    void LoadFullScreenAD();

    void ShowFullScreenAD();

    void LoadBanner();

    void ShowBanner();

    void HideBanner();

    void ShowSplash();
}
