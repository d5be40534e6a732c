using System;
using LitJson;
using UnityEngine;

public static class Utils
{
    /// <summary>
    /// Now, in whole seconds since 1970 (UTC).
    /// </summary>
    public static long GetSystemTime()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// Now less the given GetSystemTime value.
    /// </summary>
    public static TimeSpan GetTimeSpan2(long time)
    {
        return TimeSpan.FromSeconds(GetSystemTime() - time);
    }

    //读取Resources下的Json表
    public static T ReadJsonData<T>(string path)
    {
        TextAsset text = Resources.Load<TextAsset>(path);
        return JsonMapper.ToObject<T>(text.text);
    }
}
