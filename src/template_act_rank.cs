/*
 * Renders one slot of an activity ranking panel: name label, head sprite, rank badge, background
 * and an animated title sprite. The badge, background and title atlas a slot gets depend only on
 * its GameObject name (rank1, rank2, others), and in the clan-war variant also on the local
 * player's camp. Title atlases load in a coroutine run on GUIManager.ActivityHallPanel. It unloads
 * the sprite's previous atlas, loads the new one through LuaPanelManager and starts a sprite
 * animation on it. UpdateData and UpdataInfo fill in the name and head once player data arrives.
 */
using UnityEngine;
using System.Collections;
using Cross;

public class template_act_rank : MonoBehaviour
{
    public UISprite head;
    public UISprite rank;
    public UISprite appellation;
    public UILabel name;
    public UISprite bg;
    private msg_clanter_show_ply _data;

    //自定义属性
    private string CurrentLoadTitleName = string.Empty;//称号加载名称
    private template_act_rank instance;
    //自定义属性

    public void CleanClanWar()
    {
        // Resets the slot to an empty placeholder. Camp 1 selects the first title set, and any
        // other camp the second.
        head.spriteName = string.Empty;
        if (appellation != null)
        {
            if (PlayerManager.characterInfo.camp == 1)
            {
                SetRankCamp1();
            }
            else
            {
                SetRankCamp2();
            }
        }
        // The placeholder name is set whether or not an appellation sprite exists.
        name.text = "공석";

    }

    public void Clean()
    {
        head.spriteName = string.Empty;
        if (appellation != null)
        {
            setRank();
        }
        name.text = "공석";

    }

    /// <summary>
    /// rank1 and rank2 keep the rank badge. Every other slot hides it and uses the blue background,
    /// with rank3 and rank4 sharing one atlas and rank5 and all remaining names sharing another.
    /// </summary>
    public void SetRankCamp1()
    {
        if (this.gameObject.name == "rank1")
        {
            rank.spriteName = "第一名";
            bg.spriteName = "底板红";
            head.spriteName = "虚位以待-紫";

            // The coroutine runs on the activity hall panel, so that panel must exist and be
            // active for the title to load.
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zpmz_Atlas", appellation));
        }
        else if (this.gameObject.name == "rank2")
        {
            rank.spriteName = "第二名";
            bg.spriteName = "底板黄";
            head.spriteName = "虚位以待-黄";

            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zpfmz_Atlas", appellation));
        }
        else
        {
            rank.gameObject.SetActive(false);
            bg.spriteName = "底板蓝";
            head.spriteName = "虚位以待-蓝";
            if (this.gameObject.name == "rank3")
            {

                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zphf_Atlas", appellation));
            }
            else if (this.gameObject.name == "rank4")
            {
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zphf_Atlas", appellation));
            }
            else if (this.gameObject.name == "rank5")
            {

                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zpzl_Atlas", appellation));
            }
            else
            {

                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zpzl_Atlas", appellation));
            }
        }
    }
    /// <summary>
    /// Same layout as SetRankCamp1, using the second camp's title atlases.
    /// </summary>
    public void SetRankCamp2()
    {
        if (this.gameObject.name == "rank1")
        {
            rank.spriteName = "第一名";
            bg.spriteName = "底板红";
            head.spriteName = "虚位以待-紫";

            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xpmz_Atlas", appellation));
        }
        else if (this.gameObject.name == "rank2")
        {
            rank.spriteName = "第二名";
            bg.spriteName = "底板黄";
            head.spriteName = "虚位以待-黄";

            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xpfmz_Atlas", appellation));
        }
        else
        {
            rank.gameObject.SetActive(false);
            bg.spriteName = "底板蓝";
            head.spriteName = "虚位以待-蓝";
            if (this.gameObject.name == "rank3")
            {
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xphf_Atlas", appellation));
            }
            else if (this.gameObject.name == "rank4")
            {
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xphf_Atlas", appellation));
            }
            else if (this.gameObject.name == "rank5")
            {

                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xpzl_Atlas", appellation));
            }
            else
            {

                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("xpzl_Atlas", appellation));
            }
        }
    }

    /// <summary>
    /// Same layout again with the atlas set used by Clean, where no camp applies.
    /// </summary>
    public void setRank()
    {
        if (this.gameObject.name == "rank1")
        {
            rank.spriteName = "第一名";
            bg.spriteName = "底板红";
            head.spriteName = "虚位以待-紫";

            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zlhd_Atlas", appellation));
        }
        else if (this.gameObject.name == "rank2")
        {
            rank.spriteName = "第二名";
            bg.spriteName = "底板黄";
            head.spriteName = "虚位以待-黄";
            GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("zgys_Atlas", appellation));
        }
        else
        {
            rank.gameObject.SetActive(false);
            bg.spriteName = "底板蓝";
            head.spriteName = "虚位以待-蓝";
            if (this.gameObject.name == "rank3")
            {

                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("hwjj_Atlas", appellation));
            }
            else if (this.gameObject.name == "rank4")
            {
                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("hwjj_Atlas", appellation));
            }
            else if (this.gameObject.name == "rank5")
            {

                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("wwxw_Atlas", appellation));
            }
            else
            {

                GUIManager.ActivityHallPanel.StartCoroutine(GetTitleAtlas("wwxw_Atlas", appellation));
            }
        }
    }

    public void UpdateData(msg_clanter_show_ply data)
    {
        _data = data;
        name.text = data.name;
    }
    public void UpdateDataHead(uint cid, NetSocket.Request.s2c_query_ply_info_res data)
    {



        // The head sprite name is built from class, sex and camp. Example: carr 2, sex 1, camp 1
        // gives head_2_1_1. The camp is the local player's, not the queried player's.
        head.spriteName = "head_" + data.carr.ToString() + "_" + data.sex.ToString() + "_" + PlayerManager.characterInfo.camp;




    }
    public void UpdataInfo(uint cid, NetSocket.Request.s2c_query_ply_info_res data)
    {
        name.text = data.name;
        head.spriteName = "head_" + data.carr.ToString() + "_" + data.sex.ToString() + "_" + PlayerManager.characterInfo.camp;
    }

    /// <summary>
    /// Runs LuaPanelManager's LoadAtlas as a nested coroutine and waits for it, so the callback has
    /// set temp before the sprite is updated.
    /// </summary>
    IEnumerator GetTitleAtlas(string titleAtlasName, UISprite item)
    {

        UIAtlas temp = null;

        //先清空
        if (item.atlas != null)
        {
            // The old atlas is unloaded by its lower-cased name before the new load, so the sprite
            // shows nothing in between.
            LuaHelper.UnloadObject(item.atlas.name.ToLower());
            item.atlas = null;
        }
        CurrentLoadTitleName = titleAtlasName;
        // Without a LuaPanelManager instance nothing is loaded and the sprite is left without an
        // atlas.
        if (LuaPanelManager.Instance != null)
        {
            yield return LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(titleAtlasName.ToLower(), (obj) =>
                {
                    // A failed load is only logged; temp stays null and is still assigned to the
                    // sprite.
                    if (obj == null)
                    {
                        Debug.LogError("Download title name failed  !!!  ===  " + titleAtlasName.ToLower());
                    }
                    temp = obj;

                }));


            item.atlas = temp;
            // The animation starts from sprite "00". The component is added if absent, then
            // rebuilt for the new atlas and restarted from its first frame at 7 frames per second.
            item.spriteName = "00";
            UISpriteAnimation usa = item.gameObject.GetComponent<UISpriteAnimation>();
            if (usa == null)
            {
                usa = item.gameObject.AddComponent<UISpriteAnimation>();
            }
            usa.enabled = true;

            usa.framesPerSecond = 7;
            usa.RebuildSpriteList();
            usa.ResetToBeginning();
            usa.Play();


        }


    }
}
