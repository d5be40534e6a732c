using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start-up loading screen: shows the start-up progress and goes away at 100.
/// </summary>
public class UIPanelLoading : UIBase
{
    public static string resName = "UIPanelLoading";
    public static UIPanelLoading Instance { get; private set; }

    public Text textPercent;

    void Awake()
    {
        Instance = this;
    }

    public void SetPercent(int percent)
    {
        textPercent.text = percent + "%";
        if (percent >= 100)
        {
            UIManager.GetInstance().Hide(this, false);
        }
    }
}
