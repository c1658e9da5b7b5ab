using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts: key=value lines of Resources/Localization.txt, read once.
/// </summary>
public static class XLocalization
{
    private static Dictionary<string, string> _texts;

    /// <summary>
    /// The text of the key, or the key itself where the table has none.
    /// </summary>
    public static string Get(string key)
    {
        if (_texts == null)
        {
            _texts = Load();
        }
        string text;
        if (key != null && _texts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }

    private static Dictionary<string, string> Load()
    {
        Dictionary<string, string> texts = new Dictionary<string, string>();
        TextAsset table = Resources.Load<TextAsset>("Localization");
        if (table == null)
        {
            Debug.Log("Localization table not found");
            return texts;
        }
        foreach (string line in table.text.Split('\n'))
        {
            int separator = line.IndexOf('=');
            if (separator > 0)
            {
                texts[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }
        return texts;
    }
}
