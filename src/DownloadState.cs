/// <summary>
/// Where a DownLoadFile is in DLManager's queue.
/// </summary>
public enum DownloadState
{
    Waiting,
    Downloading,
    Success,
    Fail,
}
