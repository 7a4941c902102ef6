using System;
using System.IO;
using System.Text;
using LitJson;

/// <summary>
/// File and memory helpers of the updater and the scene changes.
/// </summary>
public static class UtilityTools
{
    public static void CheckDirectory(string directory)
    {
        if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }
    }

    public static void WriteFileToDisk(string path, byte[] bytes)
    {
        FileApp.WriteFileToDisk(path, bytes);
    }

    public static void WriteFileToDisk(string path, string text)
    {
        FileApp.WriteFileToDisk(path, new UTF8Encoding(false).GetBytes(text));
    }

    /// <summary>
    /// Throws when the file cannot be written (UpdateManager logs it).
    /// </summary>
    public static void WriteTextToDisk(string path, string text)
    {
        CheckDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text, new UTF8Encoding(false));
    }

    public static bool JsonDataContainsKey(JsonData data, string key)
    {
        return data != null && data.IsObject && ((System.Collections.IDictionary)data).Contains(key);
    }

    /// <summary>
    /// Frees managed memory in up to three steps, as bits: 1 a collection, 2 waiting for the
    /// finalizers it queued, 4 a second collection of what they released.
    /// </summary>
    public static void GarbageCollect(int steps)
    {
        if ((steps & 1) != 0)
        {
            GC.Collect();
        }
        if ((steps & 2) != 0)
        {
            GC.WaitForPendingFinalizers();
        }
        if ((steps & 4) != 0)
        {
            GC.Collect();
        }
    }
}
