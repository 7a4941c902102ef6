/*
 * Fills a tower-floor panel and places the player's 3D GUI character on it. Callers push data in
 * through setters for labels, floor tiles, drop items and the chapter sprite and animation. The
 * character model lives in ModelTrans and is moved between floor tiles and HideTransform by
 * reparenting it. SetTowerTileInfo puts it on the tile before the selected one. OpenCloak and
 * OpenScoreShop hide it before opening another pad, and flag keeps whether it was visible at that
 * point.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;

public class NineContent : MonoBehaviour
{
	public Transform FatherPos;
    public GuiModelBag ModelTrans;
    public Transform modelWorld;
    public UILabel ResetCnt;
    public UILabel RestBuyCnt;
    public Transform ItemList;
    public UISprite IndexLevel;
    public UILabel CarAnnMax;
    public UILabel FirstPassName;
    public Transform HideTransform;
    public UISpriteAnimation Effect;
    public bool flag;
    public void SetPlayer3DShow()
    {
        // Called by name as a string, so renaming CreatModel breaks this call without any compile
        // error; the 0.05 s delay defers spawning to a later frame.
        Invoke("CreatModel", 0.05f);
    }

    private void CreatModel()
    {
        // Spawns under ModelTrans's own transform, with appearance taken from the current
        // PlayerManager.characterInfo at the moment the delayed call runs.
        ModelTrans.SpawnGuiCharModel(ModelTrans.transform, PlayerManager.characterInfo.carr, (int)PlayerManager.characterInfo.sex, PlayerManager.characterInfo.clothing,
                                PlayerManager.characterInfo.weapon_right_, 90.0f, PlayerManager.characterInfo.isEduCloth, PlayerManager.characterInfo.isEduWeapon, null);
    }

    public void SetCha3DVsb(bool isshow)
    {
        if (!isshow)
        {
            // Hiding only reparents the model under HideTransform and does not deactivate it;
            // showing only reactivates it and leaves its parent as it is.
            ModelTrans.transform.parent = HideTransform;
            ModelTrans.transform.localPosition = Vector3.one;
        }
        else
        {
            ModelTrans.gameObject.SetActive(true);
        }
    }

	/// <summary>
	/// Entry i drives child i of FatherPos, so FatherPos needs at least dataArr.Count children or
	/// GetChild throws. On each tile, child 3 holds the name label and child 2 is the anchor for
	/// the model.
	/// </summary>
	public void SetTowerTileInfo(List<Variant> dataArr)
	{

		if(FatherPos!= null && dataArr.Count >0)
		{
            for(int i=0;i<dataArr.Count;++i)
			{
				FatherPos.GetChild(i).gameObject.SetActive(true);
				FatherPos.GetChild(i).name = dataArr[i]["index"]._str;
                FatherPos.GetChild(i).GetChild(3).GetComponent<UILabel>().text = dataArr[i]["lvlname"]._str;
				if(dataArr[i]["select"]._bool)
				{
					GUIManager.pad_CopyMap.RefreshTowerDropItemPage(dataArr[i]);
				    if (i - 1 >= 0)
				    {
				        // The model stands on the previous tile: if the selected entry is index 2,
				        // it goes under child 1's child 2.
				        ModelTrans.transform.parent = FatherPos.GetChild(i - 1).GetChild(2);
				        if (GUIManager.pad_CopyMap.nineSweepPanel.gameObject.activeSelf)
				        {
				            ModelTrans.gameObject.SetActive(false);
				        }
				        else
				        {
				            ModelTrans.gameObject.SetActive(true);
				        }
				    }
				    else
				    {
				        // With the first entry selected there is no previous tile, so the model is
				        // parked under HideTransform instead.
				        ModelTrans.transform.parent = HideTransform;
				    }
				    ModelTrans.transform.localPosition = Vector3.one;
				}
				
			}
		}

		// Hides the tiles left over; with 3 entries and 5 children, children 3 and 4 are disabled.
		for( int i=dataArr.Count ;i< FatherPos.childCount;++ i)
		{
			FatherPos.GetChild(i).gameObject.SetActive(false);
		}
		


	}

    public void SetResetCnt(string txt)
    {
        if (ResetCnt != null)
        {
            ResetCnt.text = txt;
        }
    }

    public void SetRestBuyCnt(string txt)
    {
        if (RestBuyCnt != null)
        {
            RestBuyCnt.text = txt;
        }
    }

    public void SetDropAwd(List<Variant> data)
    {
        if(ItemList!=null)
        {

            // Fills slot i with entry i's tpid, so data.Count must not exceed ItemList's child
            // count.
            for(int i =0;i< data.Count;++i)
            {
                ItemList.GetChild(i).GetComponent<GuiBagItem>().SetValue(data[i]["tpid"]._int32);
            }
        }
    }

    public void SetCurFloor(string cur,string max)
    {
        if(CarAnnMax!=null)
        {
            // For example, "3" and "10" give "3/10층".
            CarAnnMax.text = cur + "/" + max + "층";
        }
    }

    public void SetChapter(int chaper)
    {
        IndexLevel.spriteName = chaper.ToString();
        // The animation is reset and its prefix changed before RebuildSpriteList, so it picks up
        // the frames for the new chapter before Play.
        Effect.ResetToBeginning();
        Effect.namePrefix = "第" + chaper + "重天_";
        Effect.RebuildSpriteList();
        Effect.Play();
    }

    public void SetFloorTxt(string txt)
    {
    }

    public void SetFirstPass(string txt)
    {
        if (FirstPassName != null)
        {
            FirstPassName.text = txt;
        }
    }

    public void OpenCloak()
    {
        // flag is true only if the model was visible when this pad opened; OpenScoreShop hides the
        // model without touching flag.
        if (ModelTrans.gameObject.activeSelf)
        {
            flag = true;
            ModelTrans.gameObject.SetActive(false);
        }
        else
        {
            flag = false;
        }
        // Clears PadBase's shared static cache and callback and sets needCallBack before the new
        // pad is shown.
        PadBase.cachePb = null;
        PadBase.callback = null;
        PadBase.needCallBack = true;
        GUIManager.PadCloak.ShowPad(true);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }

    public void OpenScoreShop()
    {
        ModelTrans.gameObject.SetActive(false);
        PadBase.cachePb = null;
        PadBase.callback = null;
        PadBase.needCallBack = true;
        GUIManager.CloakConvertPanel.ShowPad(true);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }
}
