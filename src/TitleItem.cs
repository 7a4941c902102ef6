/*
 * Shows one achievement title as an animated sprite. SetData looks up an atlas name for the
 * title's id and starts a coroutine that unloads the sprite's old atlas, loads the new one, and
 * either plays the animation or greys it out and freezes it, depending on isJiHuo. OnDisable
 * unloads whatever atlas was recorded, and a click passes the title to the bag panel.
 */
using System;
using System.Collections;
using UnityEngine;

public class TitleItem : MonoBehaviour
{
    private Achivedata curAchivedata;
    private string CurrentAtlasName = string.Empty;

    public UISprite uiSprite;

    public void SetData(Achivedata data)
    {
        curAchivedata = data;
        _setSprite(data);
    }

    IEnumerator GetTitleAtlas(string titleAtlasName, UISprite item, Achivedata data)
    {
        // The name is recorded before loading so that OnDisable can unload it even while the load
        // is still pending.
        CurrentAtlasName = titleAtlasName;
        UIAtlas temp = null;

        if (item.atlas != null)
        {
            LuaHelper.UnloadObject(item.atlas.name.ToLower());
            item.atlas = null;
        }

        if (LuaPanelManager.Instance != null)
        {
            // The yield waits for the nested load to finish. On failure the callback logs the
            // error and leaves temp null, so the sprite gets no atlas.
            yield return LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(titleAtlasName.ToLower(), obj =>
            {
                if (obj == null)
                {
                    Debug.LogError("Download title name failed  !!!  ===  " + titleAtlasName.ToLower());
                }

                temp = obj;
            }));

            item.atlas = temp;
            // The sprite starts on the frame named "00" before the animation component takes over.
            item.spriteName = "00";

            UISpriteAnimation usa = item.gameObject.GetComponent<UISpriteAnimation>();
            if (usa == null)
            {
                usa = item.gameObject.AddComponent<UISpriteAnimation>();
            }

            _setGrey(data.isJiHuo);
            usa.enabled = true;
            if (data.isJiHuo)
            {
                usa.framesPerSecond = 7;
                usa.RebuildSpriteList();
                usa.ResetToBeginning();
                usa.Play();
            }
            else
            {
                // An inactive title waits briefly, then disables the animation, leaving a greyed
                // static frame.
                yield return new WaitForSeconds(0.1f);
                usa.enabled = false;
            }
        }
    }

    //设置图片
    private void _setSprite(Achivedata data)
    {
        if (uiSprite != null && data.id > 0)
        {
            string para = SystemManager.database.GetLanguagePark("achive", data.id.ToString());
            // The coroutine runs on GUIManager.Instance rather than on this component, so it is
            // not stopped when this object is deactivated.
            GUIManager.Instance.StartCoroutine(GetTitleAtlas(para + "_atlas", uiSprite, data));
        }
        else
        {
            uiSprite.spriteName = string.Empty;
        }
    }

    //设置灰度
    private void _setGrey(bool isJiHuo)
    {
        if (isJiHuo)
        {
            uiSprite.SetGray(false);
        }
        else
        {
            uiSprite.SetGray(true);
        }
    }

    //设置穿戴
    private void _setWearBtn(bool flag)
    {
        if (flag)
        {
            GUIManager.BagPanel.SetWearBtn(true);
        }
        else
        {
            GUIManager.BagPanel.SetWearBtn(false);
        }
    }

    //设置卸下
    private void _setTakeOfBtn(bool flag)
    {
        if (flag)
        {
            GUIManager.BagPanel.SetTakeOffBtn(true);
        }
        else
        {
            GUIManager.BagPanel.SetTakeOffBtn(false);
        }
    }

    public void OnClickTitleSprite()
    {
        // The object's name is parsed as the title index; Convert.ToInt32 throws if the name is
        // not numeric.
        GUIManager.BagPanel._curTileIndex = Convert.ToInt32(gameObject.name);
        GUIManager.BagPanel.SetTitleTips(curAchivedata);
        GUIManager.BagPanel.SetcurAchivedata(curAchivedata);
        
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", @"jm_ty_1", false, true);
    }

    public void OnDisable()
    {
        // Unloads only when an atlas name was recorded, then clears it so a second disable does
        // nothing.
        if (CurrentAtlasName != string.Empty)
        {
            LuaHelper.UnloadObject(CurrentAtlasName.ToLower());
            uiSprite.atlas = null;
            CurrentAtlasName = string.Empty;
        }
    }

}
