using LitJson;
using UnityEngine;

/// <summary>
/// Keeps data as LitJson text in PlayerPrefs under its type name plus the user id, e.g. "PlayerData0".
/// </summary>
public static class PlayerprefsDataService
{
    public static bool IsDataExit(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static void InsertData(object data)
    {
        PlayerPrefs.SetString(data.GetType().Name + Config.USER_DEFAULT_ID, JsonMapper.ToJson(data));
        PlayerPrefs.Save();
    }

    public static T GetData<T>(string key)
    {
        return JsonMapper.ToObject<T>(PlayerPrefs.GetString(key));
    }
}
