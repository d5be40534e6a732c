/*
 * Holds global settings: the remote config data and its request address, a vibration interval, a
 * channel name, the default user id, and a lookup that localizes a key.
 */
using UnityEngine;

public static class Config
{
    public static int USER_DEFAULT_ID = 0;
    /// <summary>
    /// Returns the localized value for the key, or the key itself when ResDataManager has no
    /// instance yet or no entry matches.
    /// </summary>
    public static string GetLanguague(string str)
    {
        if (ResDataManager.Instance != null)
        {
            LanguageInfo info = ResDataManager.Instance.GetLanguageInfo(str);
            if (info == null)
            {
                return str;
            }
            return info.Value;
        }
        return str;
    }
    public static void InitBMSConfig(BMSConfigData _config)
    {
        BMSConfig = _config;
    }
    public static BMSConfigData BMSConfig = new BMSConfigData();
    /// <summary>
    /// Address of the remote config, asked for at start-up.
    /// </summary>
    public static string BMSConfigPath = new ADURLRequest(Application.productName, Application.version).ToURLString();
    public static float VibrationInterval = 0.8f;
    public static string BMSChannel = "Wonder";
}
