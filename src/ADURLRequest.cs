/// <summary>
/// Fills the app name and version into a fixed query-string template, in that order, to build the
/// remote config request address.
/// </summary>
public class ADURLRequest
{
    private string url = "https://config.example/common/config/info?app_name={0}&version={1}";
    private string appName;

    private string version;

    public ADURLRequest(string _name, string _version)
    {
        appName = _name;
        version = _version;
    }

    public string ToURLString()
    {
        return string.Format(url, appName, version);
    }
}
