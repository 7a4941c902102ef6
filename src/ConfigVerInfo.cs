/// <summary>
/// The server configs' versions (GetSvrConfigVerUrl): a config is downloaded again when its
/// version differs from the one kept in PlayerPrefs under the same name.
/// </summary>
public class ConfigVerInfo
{
    public string sver;
    public string rpcver;
    public string tilver;
    public string mpver;
    public string npcver;
    public string monver;
    public string mitmver;
    public string sklver;
    public string itmver;
    public string lver;
    public string meriver;
    public string misver;
    public string petver;
    public string lvlver;
    public string mktver;
    public string genver;
}
