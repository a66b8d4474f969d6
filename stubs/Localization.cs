// Stand-in for NGUI's Localization: a table of { language: { key: text } } loaded from
// StreamingAssets/localization.json (shipped with the game). Get gives the current language's text, or the key when
// absent; setting the language tells every active object (OnLocalize).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public static class Localization
{
    static Dictionary<string, Dictionary<string, string>> table;
    static string current = "english";

    static Dictionary<string, Dictionary<string, string>> Table
    {
        get
        {
            if (table == null)
            {
                string path = Path.Combine(Application.streamingAssetsPath, "localization.json");
                table = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
                    : new Dictionary<string, Dictionary<string, string>>();
                if (table.Count == 0) Debug.Log("Localization: no table at " + path);
            }
            return table;
        }
    }

    public static string language
    {
        get { return current; }
        set
        {
            current = value;
            if (!Table.ContainsKey(value)) Debug.Log("Localization: no language " + value);
            foreach (GameObject go in Object.FindObjectsOfType<GameObject>())
            {
                if (go.activeSelf) go.SendMessage("OnLocalize", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public static string Get(string key)
    {
        Dictionary<string, string> texts;
        string text;
        if (key != null && Table.TryGetValue(current, out texts) && texts.TryGetValue(key, out text)) return text;
        return key;
    }
}
