/*
 * Shows one selectable entry in the cloak panel. Awake builds a single bag-item slot under _cont.
 * InitCloakItem fills in the status label and lock icon, stores the config id and routes slot
 * clicks to ClickMethod. On a click, every entry in padCloak.CloakItem is lowered and this one is
 * raised and framed. GetAvaID then resolves a model and sets educationPos, which decides which of
 * the three preview parents gets the model. padCloak must be assigned before InitCloakItem or a
 * click.
 */
using UnityEngine;
using Cross;
using System;
using Object = UnityEngine.Object;

public class CloakItemScript : MonoBehaviour
{
    public GuiBagItem item;
    public UILabel itemStatus;
    Transform thisTrs;
    public Pad_Cloak padCloak;
    public GameObject Frame;
    public GameObject lockObj;
    public GameObject _cont;
    private int _itemID;
    UICenterOnClick uic;
    int educationPos;
    public void Awake()
    {
        // CreateGuiBagItems is asked for one slot at size 85, and only the first element of the
        // result is kept.
        item = GuiBagItemTools.instance.CreateGuiBagItems(_cont.transform, 1, 85f)[0];
        // Reparenting at local zero puts the lock icon on top of the slot, so it moves with the
        // slot when _cont is raised.
        lockObj.transform.SetParent(item.transform);
        lockObj.transform.localPosition = Vector3.zero;
        // This may be null when the prefab has no UICenterOnClick; SetUicStatus can add or remove
        // it later.
        uic = this.gameObject.GetComponent<UICenterOnClick>();
    }
    public void InitCloakItem(int itemID, int id, bool itemState)
    {
        // If the entry is locked, the status starts as the second text and becomes the third only
        // if itemID appears in padCloak.CanActiveCloak. The loop does not break, so a duplicate
        // entry just writes the same text again.
        if (itemState == true)
        {
            itemStatus.text = "[fff004]" + "사용";
            lockObj.SetActive(false);
        }
        else
        {
            itemStatus.text = "[9ca6b1]" + "미개방";
            for (int i = 0; i < padCloak.CanActiveCloak.Count; i++)
            {
                if (itemID == padCloak.CanActiveCloak[i])
                {
                    itemStatus.text = "[00ff00]" + "장착";
                }
            }
            lockObj.SetActive(true);
        }
        // The slot shows itemID, while id is stored separately and later used for the config
        // lookup in GetAvaID.
        item.SetValue(itemID);
        this._itemID = id;
        item.ActionOnClick = ClickMethod;
    }

    public void SetUicStatus(bool status)
    {
        // A component is added only when missing and destroyed only when present, so repeated
        // calls with the same flag change nothing.
        if (status)
        {
            if (uic == null)
                uic = this.gameObject.AddComponent<UICenterOnClick>();
        }
        else
        {
            if (uic != null)
                Destroy(uic);
        }
    }

    public void ClickMethod(GuiBagItem bagitem)
    {
        int i;
        for (i = 0; i < padCloak.CloakItem.Length; i++)
        {
            padCloak.CloakItem[i].ResetPosition();
            Frame.SetActive(false);

            // CurrentItemIndex is updated only if this entry is in the array; otherwise the
            // previous index stays.
            if (padCloak.CloakItem[i] == this)
            {
                padCloak.CurrentItemIndex = i;
            }
        }
        // The raise of 20 units is undone by ResetPosition, which the loop above calls on every
        // entry, this one included.
        _cont.transform.localPosition = new Vector3(0f, 20f, 0f);
        Frame.SetActive(true);
        padCloak.InitCloakContent();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        // GetAvaID must run before the check below because it writes educationPos. If no model is
        // found, it returns 0 and educationPos keeps its earlier value, which starts at 0 so
        // nothing is previewed.
        int model = this.GetAvaID((uint)this._itemID);
        if (educationPos > 0)
        {
            switch (educationPos)
            {
                case (int)Pos_Type.Type_身体:
                    GUIManager.PadCloak.ModelParent.gameObject.SetActive(true);
                    GUIManager.PadCloak.WeapenParent.gameObject.SetActive(false);
                    GUIManager.PadCloak.RideParent.gameObject.SetActive(false);
                    GUIManager.PadCloak.GetModelBag().ChangeCloth(model);
                    break;
                case (int)Pos_Type.Type_武器:
                    GUIManager.PadCloak.ModelParent.gameObject.SetActive(false);
                    GUIManager.PadCloak.WeapenParent.gameObject.SetActive(true);
                    GUIManager.PadCloak.RideParent.gameObject.SetActive(false);
                    float scale = GUIManager.PadCloak.GetCurentWeaponScale();
                    // carr 1 and 2 spawn with offset -2, 3 and 4 with -1; any other value spawns
                    // no weapon model.
                    switch (PlayerManager.characterInfo.carr)
                    {
                        case 1:
                        case 2:
                            GUIManager.PadCloak.GetWeapenBag().SpawnNuiModel(GUIManager.PadCloak.WeapenParent, model, scale, -2f);
                            break;
                        case 3:
                        case 4:
                            GUIManager.PadCloak.GetWeapenBag().SpawnNuiModel(GUIManager.PadCloak.WeapenParent, model, scale, -1f);
                            break;
                    }
                    break;
                case (int)Pos_Type.Type_坐骑:
                    GUIManager.PadCloak.ModelParent.gameObject.SetActive(false);
                    GUIManager.PadCloak.WeapenParent.gameObject.SetActive(false);
                    GUIManager.PadCloak.RideParent.gameObject.SetActive(true);
                    GUIManager.PadCloak.GetRideBag().SpawnNuiModel(GUIManager.PadCloak.RideParent, model, 120f);
                    break;
            }
        }
        // This centers the scroll view on this entry only while the component exists.
        if (uic != null)
        {
            uic.OnClick();
        }
    }

    int GetAvaID(uint educationId)
    {
        Cross.Variant educConf = LoadConfigManager.clientGeneralConfig.GetEduConfByIdAndLine(educationId, 1);
        if (educConf == null)
        {
            return 0;
        }
        if (educConf.ContainsKey("cha"))
        {
            for (int i = 0; i < educConf["cha"]._arr.Count; i++)
            {
                Variant chaEduc = educConf["cha"]._arr[i];
                // Only the first element of the attchk array is checked.
                if (chaEduc.ContainsKey("attchk") && PlayerManager.chks.attchk(PlayerManager.characterInfo, chaEduc["attchk"]._arr[0]))
                {
                    educConf = chaEduc;
                    if (chaEduc.ContainsKey("ava"))
                    {
                        educationPos = educConf["ava"][0]["pos"]._int;
                        return educConf["ava"][0]["id"]._int;
                    }
                }
                else
                {
                    if (!chaEduc.ContainsKey("attchk"))
                    {
                        educConf = chaEduc;
                        if (chaEduc.ContainsKey("ava"))
                        {
                            educationPos = educConf["ava"][0]["pos"]._int;
                            return educConf["ava"][0]["id"]._int;
                        }
                    }
                }
            }
        }
        else
        {
            if (educConf.ContainsKey("ava"))
            {
                educationPos = educConf["ava"][0]["pos"]._int;
                return educConf["ava"][0]["id"]._int;
            }
        }
        return 0;
    }

    public void ResetPosition()
    {
        this._cont.transform.localPosition = Vector3.zero;
        Frame.SetActive(false);
    }
}
