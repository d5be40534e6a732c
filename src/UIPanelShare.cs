using UnityEngine;

/// <summary>
/// Clip recording and sharing: shows that a clip is recording, and at a level's end offers to share
/// the kept clip.
/// </summary>
public class UIPanelShare : UIBase
{
    public static string UIName = "UIPanelShare";

    public GameObject objRecording;
    public GameObject objShare;

    //本关录好的视频
    private bool hasClip;

    public override void Init()
    {
        base.Init();
        objRecording.SetActive(false);
        objShare.SetActive(false);
    }

    public void StartRecord()
    {
        hasClip = true;
        objRecording.SetActive(true);
        objShare.SetActive(false);
    }

    /// <summary>
    /// A clip still recording is stopped now; one that stopped by itself was kept already. A clip
    /// refused as too short keeps recording and is not offered.
    /// </summary>
    public void OpenShare()
    {
        if (TKShareManager.isRecording)
        {
            hasClip = TKShareManager.StopRecode();
        }
        objRecording.SetActive(TKShareManager.isRecording);
        objShare.SetActive(hasClip);
    }

    public void Share()
    {
        TKShareManager.VideoShare();
        CloseShare();
    }

    public void CloseShare()
    {
        hasClip = false;
        objShare.SetActive(false);
    }
}
