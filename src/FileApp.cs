using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes downloaded files under the local assets folder, creating the folders on the way.
/// Called from DLManager's save thread too, so it touches no engine object.
/// </summary>
public static class FileApp
{
    public static bool WriteFileToDisk(string path, byte[] bytes)
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
            return true;
        }
        catch (Exception ex)
        {
            Mogo.Util.LoggerHelper.Except(ex, path);
            return false;
        }
    }

    public static void AppendTextToFile(string path, string text)
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, text, new UTF8Encoding(false));
        }
        catch (Exception ex)
        {
            Mogo.Util.LoggerHelper.Except(ex, path);
        }
    }
}
