using System;
using System.Collections.Generic;
using System.IO;

using CodeStage.AntiCheat.ObscuredTypes;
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
        Converters = { new FlagConverter() },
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

        string path = GetFilePath(name);
        string tempPath = path + ".tmp";
        File.WriteAllText(tempPath, JsonConvert.SerializeObject(data.FileBody, jsonSettings));
        File.Move(tempPath, path, true);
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

        try
        {
            return JsonConvert.DeserializeObject(File.ReadAllText(path), type, jsonSettings);
        }
        catch (Exception e)
        {
            // An unreadable file is kept aside and the body treated as missing.
            Debug.LogError("DCFileManager: cannot read " + path + ": " + e.Message);
            File.Copy(path, path + ".corrupt", true);
            return null;
        }
    }

    /// <summary>
    /// UserData.flag's keys are encrypted and may hold any UTF-16 unit, even a lone surrogate that
    /// a JSON reader would replace; they are written as Base64 of their UTF-16 units.
    /// </summary>
    private class FlagConverter : JsonConverter<Dictionary<string, ObscuredInt>>
    {
        public override void WriteJson(JsonWriter writer, Dictionary<string, ObscuredInt> value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            foreach (KeyValuePair<string, ObscuredInt> pair in value)
            {
                writer.WritePropertyName(EncodeKey(pair.Key));
                serializer.Serialize(writer, pair.Value);
            }
            writer.WriteEndObject();
        }

        public override Dictionary<string, ObscuredInt> ReadJson(JsonReader reader, Type objectType, Dictionary<string, ObscuredInt> existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            Dictionary<string, ObscuredInt> flag = new Dictionary<string, ObscuredInt>();
            while (reader.Read() && reader.TokenType == JsonToken.PropertyName)
            {
                string key = DecodeKey((string)reader.Value);
                reader.Read();
                flag[key] = serializer.Deserialize<ObscuredInt>(reader);
            }
            return flag;
        }

        // Byte by byte: Encoding.Unicode would replace a lone surrogate.
        static string EncodeKey(string key)
        {
            byte[] bytes = new byte[key.Length * 2];
            for (int idx = 0; idx < key.Length; idx++)
            {
                bytes[idx * 2] = (byte)key[idx];
                bytes[idx * 2 + 1] = (byte)(key[idx] >> 8);
            }
            return Convert.ToBase64String(bytes);
        }

        static string DecodeKey(string text)
        {
            byte[] bytes = Convert.FromBase64String(text);
            char[] key = new char[bytes.Length / 2];
            for (int idx = 0; idx < key.Length; idx++)
            {
                key[idx] = (char)(bytes[idx * 2] | bytes[idx * 2 + 1] << 8);
            }
            return new string(key);
        }
    }
}
