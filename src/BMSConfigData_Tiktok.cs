/// <summary>
/// Adds recording length in seconds and share text to the remote config.
/// </summary>
public class BMSConfigData_Tiktok : BMSConfigData
{
    public int RecordingTime = 30;
    public string ShareInfoTitle = "";
    public string ShareInfo = "";
}
