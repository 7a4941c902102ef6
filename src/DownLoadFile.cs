using UnityEngine;

/// <summary>
/// One entry of DLManager's queue: a resource (gameFile) or a config file (isConfig, named
/// configName, handed to doAction once fetched), fetched from url or read locally (LoadLocal).
/// </summary>
public class DownLoadFile
{
    public GameFileVersionConfig gameFile;
    public string url;
    public string configName;
    public bool isConfig;
    public bool LoadLocal;
    public HotType hotType;
    public NetSocket.OnConfigLoadComplate doAction;
    public DownloadState state = DownloadState.Waiting;
    public int retryTime;
    public WWW www;
    public byte[] data;

    public DownLoadFile(GameFileVersionConfig gameFile)
    {
        this.gameFile = gameFile;
    }

    public void StartDownload()
    {
        state = DownloadState.Downloading;
        www = new WWW(url);
    }
}
