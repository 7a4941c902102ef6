/*
 * Fills one level card from a Variant: the Variant overload turns score, rewards, state and texts
 * into plain values and passes them to the second InitCard overload, which sets the stars, labels,
 * markers and tint. It then adjusts which reward titles show from the copy map's selected tab and
 * loads a background texture. A card flagged select becomes the copy map's selection. Clicks
 * report the card's open flag, title and stars to the copy map and refresh its level info with the
 * 1-based index.
 */
using Cross;
using UnityEngine;

public class TemCardCtr : MonoBehaviour {
    public UISprite[] Stars;
    public UITexture BgTex;

    public UILabel UpText;
    public UILabel _award1;
    public GameObject _award1_title;
    public GameObject _award2_title;
    public UILabel _award3_title;
    public UILabel _award2;
    public UILabel LevelText;

    public GameObject Finished;
    public GameObject Tips;
    public UISprite itemSprite;

    private int CurrentStar;
    private bool isFinished;

    private int CurrentIndex;
    private bool isOpen;
    public int starNum;

    public bool isshow = true;
    /// <summary>
    /// InitType above 1 takes its title from a difficulty entry and may get lock tips; 0 and 1 use
    /// a level title, a needed-level text and a background texture; num picks between two texture
    /// sets.
    /// </summary>
    public void InitCard(Variant data, int index,int InitType,int num)
    {
        CurrentIndex = index;
       
        string upText = string.Empty;


        int starCount =0;
        string award1 = string.Empty;
        string award2 = string.Empty;
        string levelText = string.Empty;

        if (data.ContainsKey("score"))
        {
          

           starCount= (int)data["score"];
        }

        

        if (data.ContainsKey("exp")) {
            award1 = data["exp"]._str;
        }

        if (data.ContainsKey("gold"))
        {
            award2 = data["gold"]._str;
        }

        

      

        starNum = starCount;

        // If the item's configuration is not found, the method returns here, leaving the card's
        // texts, stars and texture as they were.
        if (data.ContainsKey("itm_id") && data["itm_id"]._int > 0) {
            Variant itemConfig = LoadConfigManager.svrItemConfig.get_item_conf((uint)data["itm_id"]); 
            if (itemConfig == null) {
                return;
            }      
            _award3_title.text = SystemManager.database.GetLanguagePark("itemname", (string)data["itm_id"]) + " : " + (string)data["itm_cnt"];
        }

        if (InitType> 1)
        {
            if (data.ContainsKey("idx"))
            {
                // idx is zero-based, so idx 0 reads diff_1.
                upText = SystemManager.database.GetLanguagePark("team_lvl", "diff_" + ((int)data["idx"]+1));
            }
            

        }else
        {
            // The title is the level_title text plus the level name for index + 1, so index 0
            // reads tips_level_1.
            upText = SystemManager.database.GetLanguagePark("common","level_title")+":"+SystemManager.database.GetLanguagePark("mdlg_chainfo", "tips_level_" + (index + 1));

            if (data.ContainsKey("needlvl")) {
                levelText = data["needlvl"]._str;
            }
        }

        // finished encodes the state for the overload: 1 open, 0 passed, 2 locked; any other state
        // string leaves it at 0, so the card is drawn as passed.
        int finished = 0;
        if ((string)data["state"] == "open")
        {
            finished = 1;
            isOpen = true;
            BgTex.color = new Color(1f, 1f, 1f, 1f);
           
        }
        else if ((string)data["state"] == "pass")
        {
           
            finished = 0;
            isOpen = true;
            isshow = false;
            BgTex.color = new Color(0f, 0f, 0f, 1f);
           
        }
        else if ((string)data["state"] == "lock" )
        {
            finished = 2;
            isOpen = false;
            BgTex.color = new Color(0f, 0f, 0f, 1f);
            if (InitType>1)
            {
               
                // Only the second and third locked cards get a tips text; other locked cards keep
                // an empty level text.
                if (index==1)
                {
                    levelText = SystemManager.database.GetLanguagePark("ui_text","multilevel_Tips1");
                }
                else if(index==2)
                {
                    levelText = SystemManager.database.GetLanguagePark("ui_text", "multilevel_Tips2");
                }
            }

        }

        

        InitCard( starCount, string.Empty, upText, award1, award2, levelText, finished, ((string)data["state"] == "lock"));
        // A card marked select becomes the current selection and scrolls into view, once its
        // state and texts are set (ClickMessage reads them).
        if (data.ContainsKey("select") && data["select"]._bool)
        {
            Pad_CopyMap.SelectIndex = index;
            GUIManager.pad_CopyMap.MoveScrollView(index);
            ClickMessage();
        }

       itemSprite.gameObject.SetActive(true);
       _award1_title.SetActive(true);
       _award2_title.SetActive(true);
        _award3_title.gameObject.SetActive(false);
        // Tab rules: 0 hides the item sprite; 1 shows all three titles when num is 1, filling the
        // third from the suipian entry, and otherwise hides the first two; 4 hides the first two;
        // 2, 3 and 5 hide only the second; any other tab shows the third and hides the sprite.
        if (GUIManager.pad_CopyMap._singleRadioIdx == 0)
        {
            itemSprite.gameObject.SetActive(false);
           
        }
        else if (GUIManager.pad_CopyMap._singleRadioIdx == 1)
        {
            if (num == 1)
            {
                _award1_title.SetActive(true);
                _award2_title.SetActive(true);
                _award3_title.gameObject.SetActive(true);

                if (data.ContainsKey("suipian"))
                {
                    _award3_title.text = SystemManager.database.GetLanguagePark("itemname", (string)data["suipian"]["id"]) + " : " + (string)data["suipian"]["cnt"];
                }
                
            }
            else
            {
                _award1_title.SetActive(false);
                _award2_title.SetActive(false);
            }
        }else if (GUIManager.pad_CopyMap._singleRadioIdx == 4)
        {
            _award1_title.SetActive(false);
            _award2_title.SetActive(false);
            _award3_title.gameObject.SetActive(true);
        }
        else if (GUIManager.pad_CopyMap._singleRadioIdx >= 2 && GUIManager.pad_CopyMap._singleRadioIdx <= 5)
        {
            _award2_title.SetActive(false);
            _award3_title.gameObject.SetActive(true);
        }else
        {
            _award3_title.gameObject.SetActive(true);
            itemSprite.gameObject.SetActive(false);
        }
        

        // Only InitType 0 and 1 load a texture, and num 0 and nonzero num choose different texture
        // sets.
        if (num==0)
        {
           
            switch (InitType)
            {
                case 0:
                    LuaHelper.LoadTexture("copymap_jyfb", _setBGTexeutre);
                    break;
                case 1:
                    LuaHelper.LoadTexture("copymap_zbfb", _setBGTexeutre);
                    break;
                default:
                    break;
            }

        }
        else
        {
            switch (InitType)
            {
                case 0:
                    LuaHelper.LoadTexture("fb_jymjIn", _setBGTexeutre);
                    break;
                case 1:
                    LuaHelper.LoadTexture("fb_bsmjIn", _setBGTexeutre);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Releases all four background textures by name, whichever one this card loaded.
    /// </summary>
    void OnDisable()
    {
        LuaHelper.UnloadObject("copymap_jyfb");
        LuaHelper.UnloadObject("copymap_zbfb");
        LuaHelper.UnloadObject("fb_bsmjIn");
        LuaHelper.UnloadObject("fb_jymjIn");
    }

    void _setBGTexeutre(Texture2D txt)
    {
        // A null texture keeps the current background.
        if (txt!=null)
        {
            BgTex.mainTexture = txt;
        }
        
    }

    void SetBGTexture(Texture2D txt)
    {
    }
    /// <summary>
    /// isFinish 0 means passed and shows the Finished marker; 2 shows the lock tips; both tint the
    /// background black and clear isshow, while 1 tints it white and sets isshow.
    /// </summary>
    public void InitCard(int starCount, string TexName, string textUp, string award1, string award2, string levelText, int isFinish,bool locked)
    {
        CurrentStar = starCount;
        isFinished =  (isFinish == 0);
        for (int i = 0; i < Stars.Length; i++)
        {
            // With starCount 2 and three star sprites, the first two get the first sprite name and
            // the third gets the other.
            if (i < starCount)
            {
                Stars[i].spriteName = "星星2";
            }
            else
            {
                Stars[i].spriteName = "星星2空";
            }
        }
        // The Variant overload passes an empty TexName, so its texture comes from the tab-based
        // loading instead.
        if (!TexName.IsNullOrEmpty())
        {
            
            LuaHelper.LoadTexture(TexName, delegate(Texture2D obj)
            {
                BgTex.mainTexture = obj;
            });
            
        }
     
        UpText.text = textUp;
        _award1.text= award1;
        _award2.text= award2;
        LevelText.text= levelText;

        Finished.SetActive(isFinished);
        Tips.SetActive(locked);

        if (isFinish==2)
        {
            Tips.SetActive(true);

            isshow = false;
            BgTex.color = new Color(0f, 0f, 0f, 1f);
        }
        else if (isFinish==0)
        {
            
            isshow = false;
            BgTex.color = new Color(0f, 0f, 0f, 1f);
        }else if (isFinish==1)
        {
            isshow = true;
            BgTex.color = new Color(1f, 1f, 1f, 1f);
        }
      
    }

    public void ClickMessage()
    {
        GUIManager.pad_CopyMap.InitDownContent(isOpen, UpText.text,starNum);
        // Level numbers sent to the copy map are 1-based: card index 0 refreshes level 1.
        GUIManager.pad_CopyMap.RefreshSingleLvlInfo((uint)(CurrentIndex + 1));
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    /// <summary>
    /// Scrolls to the card and selects it before opening its award window.
    /// </summary>
    public void ClickItemMessage()
    {
        GUIManager.pad_CopyMap.MoveScrollView(CurrentIndex);
        ClickMessage();
        GUIManager.pad_CopyMap.ShowAwardItemWindow(CurrentIndex);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
}
