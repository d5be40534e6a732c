/*
 * Tracks screen recording for sharing in static state. Start registers the instance, keeps it
 * across scenes and opens the share panel, and only allows recording once that panel is shown. It
 * also supplies a default config if none was set. Update stops a recording once RecordingTime
 * seconds pass, and a RecordingTime of 0 turns starting and stopping off.
 */
using UnityEngine;

public class TKShareManager : MonoBehaviour
{
    private static float recordTime = 0f;
    public static bool canRecord = false;
    public static bool isRecording { get; private set; } = false;
    public static BMSConfigData_Tiktok BMSConfig;

    public static TKShareManager Instance { get; private set; }

    private void Start()
    {
        Instance = this;
        DontDestroyOnLoad(this.gameObject);
        UIManager.GetInstance().ShowUI("UIPanelShare", () =>
        {
            OnReadyRecord();
        });
        if (BMSConfig == null)
        {
            BMSConfig = new BMSConfigData_Tiktok();
        }
    }

    private void OnReadyRecord()
    {
        canRecord = true;
    }

    void Update()
    {
        if (!canRecord)
        {
            return;
        }
        // A non-positive RecordingTime disables the automatic stop.
        if (BMSConfig.RecordingTime > 0 && isRecording)
        {
            recordTime += Time.deltaTime;
            if (recordTime >= BMSConfig.RecordingTime)
            {
                StopRecode();
            }
        }
    }

    /// <summary>
    /// StartRecord and EndRecord set the state without the checks in StartRecoding and StopRecode.
    /// </summary>
    public static void StartRecord()
    {
        recordTime = 0f;
        isRecording = true;
    }

    public static void EndRecord()
    {
        recordTime = 0;
        isRecording = false;
    }

    public static void StartRecoding()
    {
        if (!canRecord)
        {
            return;
        }
        if (BMSConfig.RecordingTime == 0)
        {
            return;
        }
        if (isRecording)
        {
            return;
        }
        Debug.Log("StartRecoding");
        UIPanelShare uiShare = UIManager.GetInstance().GetUI("UIPanelShare") as UIPanelShare;
        if (uiShare != null)
        {
            uiShare.StartRecord();
        }
        recordTime = 0f;
        isRecording = true;
    }

    public static bool StopRecode()
    {
        if (BMSConfig.RecordingTime == 0)
        {
            return false;
        }
        if (!isRecording)
        {
            return false;
        }
        // Recordings shorter than 5 s keep running, and the player gets a notice instead.
        if (recordTime < 5)
        {
            UIManager.GetInstance().ShowNotify("录屏时间过短");
            return false;
        }
        EndRecord();
        return true;
    }

    public static void VideoShare()
    {
        GameLevelController levelController = GameManager.Instance.GetController(ControllerType.GameLevel) as GameLevelController;
        // The event name is DataSenderConfig.share followed by the current level id.
        GameDataSender.SendEventMsg(DataSenderConfig.share + levelController.currentId);
    }

}
