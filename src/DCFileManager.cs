using System;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A cache of named file bodies, read from and written to files (name + ".json") under
/// Application.persistentDataPath. The name says the body's type.
/// </summary>
public static class DCFileManager
{
    private static Dictionary<string, DCFileData> fileCache = new Dictionary<string, DCFileData>();

    private static readonly Dictionary<string, Type> bodyTypes = new Dictionary<string, Type>
    {
        { "userData", typeof(UserData) },
        { "achievement", typeof(List<DCAchievementEntity>) },
    };

    private static readonly JsonSerializerSettings jsonSettings = new JsonSerializerSettings
    {
        // Lists and objects made by constructors are replaced by the saved ones, not appended to.
        ObjectCreationHandling = ObjectCreationHandling.Replace,
    };

    /// <summary>
    /// The cached body, else the saved file's, else for "userData" a new UserData. What is found
    /// is cached; a missing file of another name gives null.
    /// </summary>
    public static object readFileBody(string name)
    {
        DCFileData cached;
        if (fileCache.TryGetValue(name, out cached))
        {
            return cached.FileBody;
        }

        object body = ReadFile(name);

        UserData userData = body as UserData;
        if (name == "userData" && userData == null)
        {
            body = userData = new UserData();
        }
        // UserData does not make its equipment; every screen reads it.
        if (userData != null && userData.equipData == null)
        {
            userData.equipData = new EquipData();
        }

        if (body != null)
        {
            fileCache[name] = new DCFileData(name, body);
        }
        return body;
    }

    /// <summary>
    /// The cached entry, reading the file first if it is not cached yet; null if there is none.
    /// </summary>
    public static DCFileData getFileData(string name)
    {
        if (!fileCache.ContainsKey(name))
        {
            readFileBody(name);
        }

        DCFileData data;
        fileCache.TryGetValue(name, out data);
        return data;
    }

    public static void InsertFileDataToCache(string name, DCFileData data)
    {
        fileCache[name] = data;
    }

    /// <summary>
    /// Writes the cached body of that name to its file; nothing cached writes nothing.
    /// </summary>
    public static void writeCacheFile(string name)
    {
        DCFileData data;
        if (!fileCache.TryGetValue(name, out data) || data == null || data.FileBody == null)
        {
            return;
        }

        File.WriteAllText(GetFilePath(name), JsonConvert.SerializeObject(data.FileBody, jsonSettings));
    }

    static string GetFilePath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + ".json");
    }

    static object ReadFile(string name)
    {
        string path = GetFilePath(name);
        if (!File.Exists(path))
        {
            return null;
        }

        Type type;
        if (!bodyTypes.TryGetValue(name, out type))
        {
            type = typeof(object);
        }

        return JsonConvert.DeserializeObject(File.ReadAllText(path), type, jsonSettings);
    }
}
