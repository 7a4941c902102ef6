/*
 * Plays a CG video through a MediaPlayerCtrl and tracks in cgEnd whether it has finished. PlayCg
 * starts playback unless PlayerPrefs already holds a key equal to the sid. Either the player's end
 * callback or SkipCg unloads the video and sets cgEnd back to true. Clicking the movie texture
 * toggles the skip button.
 */
using UnityEngine;
using Mogo.Util;
/// <summary>
/// 采用MediaPlayerCtrl插件进行y一步加载视频处理
/// </summary>
public class MovieLoading : MonoBehaviour
{
    public static MovieLoading Instance;

    public GameObject movieTxture;
    public UIButton skipbtn;

    public bool cgEnd = true;//是否播放结束

    public MediaPlayerCtrl scrMedia;
    public string path;

    void Awake()
    {
        if (Instance != null)
        {
            // Destroys only the earlier MovieLoading component, not its GameObject.
            Destroy(Instance);
        }
        Instance = this;
        DontDestroyOnLoad(this);
        if (skipbtn != null)
        {
            skipbtn.gameObject.SetActive(false);
        }
        if (movieTxture != null)
        {
            UIEventListener.Get(movieTxture).onClick = (go) => ShowHideSkip();
        }
    }

    /// <summary>
    /// 控制播放器的前景
    /// </summary>
    void ShowHideSkip()
    {
        LoggerHelper.Info(" ----ShowHideSkip--- ");
        if (skipbtn != null)
        {
            if (skipbtn.gameObject.activeSelf)
            {
                skipbtn.gameObject.SetActive(false);
            }
            else
            {
                skipbtn.gameObject.SetActive(true);
            }
        }
    }

    public void PlayCg(int sid)
    {
        // Set first so cgEnd stays true when playback is skipped because of the PlayerPrefs key.
        cgEnd = true;
        gameObject.SetActive(true);
        PlayCgInternal(sid);
    }

    private void PlayCgInternal(int sid)
    {
        LoggerHelper.Info("play cg internal " + sid);
        string primkey = sid.ToString();
        if (PlayerPrefs.HasKey(primkey))
        {
            return;
        }
        cgEnd = false;
        if (movieTxture != null)
        {
            movieTxture.SetActive(true);
        }
        //cg视频播放
        scrMedia.OnEnd = () => {
            cgEnd = true;
            //动画结束销毁处理
            scrMedia.UnLoad();
        };
        scrMedia.Play();
    }

    public void SkipCg()
    {
        if (scrMedia != null)
        {
            scrMedia.UnLoad();
                }
        if (movieTxture != null)
                {
            movieTxture.SetActive(false);
        }
        if (skipbtn != null)
        {
            skipbtn.gameObject.SetActive(false);
        }

        cgEnd = true;
    }

    public void Unload()
    {
        if (scrMedia != null)
        {
        scrMedia.UnLoad();
        }
        // Clears the static reference before destroying, so Instance no longer points at this
        // object afterwards.
        Instance = null;
        GameObject.Destroy(this.gameObject);
    }
}
