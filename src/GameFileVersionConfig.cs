/// <summary>
/// One line of a file list (rr.dat, rr.unity3d, CurDownLoad.txt): "filename,md5text,fileSize[,useLocal]".
/// useLocal marks a file taken from the package's StreamingAssets rather than downloaded.
/// </summary>
public class GameFileVersionConfig
{
    public string filename;
    public string md5text;
    public int fileSize;
    public bool useLocal;

    /// <summary>
    /// Reads a file list: the head line and blank lines are skipped.
    /// </summary>
    public static GameFileVersionConfig[] Parse(string text)
    {
        System.Collections.Generic.List<GameFileVersionConfig> list = new System.Collections.Generic.List<GameFileVersionConfig>();
        string[] lines = text.Replace("\r", string.Empty).Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string[] cols = lines[i].Split(',');
            if (cols.Length < 3 || cols[0] == "filename")
            {
                continue;
            }
            GameFileVersionConfig config = new GameFileVersionConfig();
            config.filename = cols[0];
            config.md5text = cols[1];
            int.TryParse(cols[2], out config.fileSize);
            if (cols.Length > 3)
            {
                bool.TryParse(cols[3], out config.useLocal);
            }
            list.Add(config);
        }
        return list.ToArray();
    }
}
