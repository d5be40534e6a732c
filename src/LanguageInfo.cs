/*
 * One key and its localized text, as read from a language JSON table.
 */
using UnityEngine;

public class LanguageInfo
{
    public string Key;
    public string Value;
}
