/*
 * Manages pooled overhead labels for scene entities under mRootObj. Awake builds fixed pools of
 * cloned objects: 100 HeadInfo entries for characters, monsters and NPCs, m_itemCacheCount item
 * labels and m_deliveryCount delivery labels. Callers claim a slot through an AddHeadInfo variant,
 * keep the returned index, and release it with the matching Remove call; a slot counts as free
 * while its mOwner is null. In LateUpdate each owner's world position is projected through the
 * scene camera into UI space and its label is moved there, and item, delivery and boss-grave slots
 * whose owner became null are released. The remaining methods update name colour, force, VIP,
 * school, wuxun, titles and speech bubbles for a character's slot.
 */
using UnityEngine;
using Mogo.Util;
using System;
using System.Collections.Generic;
public partial class HeadsDisplay : MonoBehaviour
{
    public UILabel EffSpeak;
    public UILabel monsterSpeak;
    /// <summary>
    /// Fixed size of the main pool. Once all 100 slots have an owner, AddHeadInfo returns -1.
    /// </summary>
    public static readonly int mMaxHeadInfos = 100;

    private UIPanel _panel;
    /// <summary>
    /// Looks up the UIPanel on mRootObj on first access and caches it.
    /// </summary>
    public UIPanel panel
    {
        get
        {
            if (_panel == null)
            {
                _panel = mRootObj.GetComponent<UIPanel>();
            }
            return _panel;
        }
    }

    public UIFont mFont;
    public GameObject mRootObj;
    public HeadInfo[] mHeadInfos;
    public GameObject cloneBody;
    public GameObject cloneBodyName;
    public GameObject cloneEffName;
    public GameObject cloneBodyDelyvery;
    public HeadInfo[] m_itemInfo;
    public List<int> m_list;
    public int m_itemCacheCount = 40;
    /// <summary>
    /// Underlying values start at 0 for normal and rise by one per member, so critical is 1 and
    /// pojiacihun is 28.
    /// </summary>
    public enum eNumType : int
    {
        normal = 0,
        critical,
        bindCoin,
        experience,
        bindGoldCoin,
        magic,
        absorb_blood,
        shellReduceDamage,
        Life,
        mianyi,
        miss,
        shanbi,
        wugongmianyi,
        wudimianyi,
        zhimingyiji,
        lianji,
        wugongzhiming,
        yihuajiemu,
        siliangqianjin,
        zhenwujueji,
        anyingjuesha,
        baqihujia,
        hushengangqi,
        wujianbucui,
        wuzhongshengyou,
        zhuanshouweigong,
        nuhaikuanglan,
        dunchunijing,
        pojiacihun
    };

    /// <summary>
    /// Keyed by a head's name; each value orders that name's icon sprites by an int key.
    /// </summary>
    readonly Dictionary<string, SortedList<int, UISprite>> mIconList = new Dictionary<string, SortedList<int, UISprite>>();
    public Dictionary<string, List<int>> mTitleName = new Dictionary<string, List<int>>();
    private void Awake()
    {
        InitAllHeadInfos();
    }
    /// <summary>
    /// Returns before building any pool, including the item and delivery pools, when cloneBody is
    /// null. Each clone is named "headtext i", and that name also becomes its write-once SaveName.
    /// The child widgets are found by name, so the prefab must contain "name", "school", "wuxun",
    /// "force", "vip", "viplevel", "title1" to "title5", "SpeakBack" and "speakwords".
    /// </summary>
    private void InitAllHeadInfos()
    {
        if (cloneBody == null)
        {
            Debug.LogError(" The cloneBody is null");
            return;
        }

        mHeadInfos = new HeadInfo[mMaxHeadInfos];
        for (int i = 0; i < mHeadInfos.Length; i++)
        {
            HeadInfo head = new HeadInfo();
            mHeadInfos[i] = head;
            GameObject obj = GameObject.Instantiate(cloneBody) as GameObject;
            obj.name = "headtext " + i;
            mHeadInfos[i].SaveName = obj.name;
            obj.transform.parent = mRootObj.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(1, 1, 1);
            mHeadInfos[i].mSubObj = obj;
            mHeadInfos[i].mLabelName = obj.FindByTrans("name").GetComponent<UILabel>();
            mHeadInfos[i].mLabelSchool = obj.FindByTrans("school").GetComponent<UILabel>();
            mHeadInfos[i].mLabelWuxun = obj.FindByTrans("wuxun").GetComponent<UILabel>();
            mHeadInfos[i].mForceIcon = obj.FindByTrans("force").GetComponent<UISprite>();
            mHeadInfos[i].mVipIcon = obj.FindByTrans("vip").GetComponent<UISprite>();
            mHeadInfos[i].mVipLevel = obj.FindByTrans("viplevel").GetComponent<UISprite>();
            mHeadInfos[i].mTitleIcons.Add(obj.FindByTrans("title1").GetComponent<UISprite>());
            mHeadInfos[i].mTitleIcons.Add(obj.FindByTrans("title2").GetComponent<UISprite>());
            mHeadInfos[i].mTitleIcons.Add(obj.FindByTrans("title3").GetComponent<UISprite>());
            mHeadInfos[i].mTitleIcons.Add(obj.FindByTrans("title4").GetComponent<UISprite>());
            mHeadInfos[i].mTitleIcons.Add(obj.FindByTrans("title5").GetComponent<UISprite>());
            mHeadInfos[i].mSpriteSpeak = obj.FindByTrans("SpeakBack").GetComponent<UISprite>();
            mHeadInfos[i].mLableSpeak = obj.FindByTrans("speakwords").GetComponent<UILabel>();
            mHeadInfos[i].mLableSpeak.enabled = false;
            mHeadInfos[i].mSpriteSpeak.enabled = false;
            // Because isShow starts true, this call really deactivates the clone and brings the
            // cached flag in line with it.
            mHeadInfos[i].Show(false);
        }
        InitAllHeadInfos_item();
        InitAllHeadInfos_Delivery();
    }
    /// <summary>
    /// Builds the item pool the same way, but each clone has only a name label. The clones are put
    /// on mRootObj's layer and named "itemtext i".
    /// </summary>
    void InitAllHeadInfos_item()
    {
        m_itemInfo = new HeadInfo[m_itemCacheCount];
        m_list = new List<int>();
        for (int i = 0; i < m_itemInfo.Length; i++)
        {
            HeadInfo head = new HeadInfo();
            m_itemInfo[i] = head;
            GameObject obj = GameObject.Instantiate(cloneBodyName) as GameObject;
            obj.layer = mRootObj.layer;
            obj.name = "itemtext " + i;
            obj.transform.parent = mRootObj.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(1, 1, 1);
            m_itemInfo[i].mSubObj = obj;
            m_itemInfo[i].mLabelName = obj.FindByTrans("name").GetComponent<UILabel>();
            m_itemInfo[i].Show(false);
        }
    }

    /// <summary>
    /// Returns -1 for a null owner or a full pool. Otherwise it claims the lowest free slot, writes
    /// the name and shows it. It also activates this component's GameObject if it was inactive,
    /// since Unity runs LateUpdate, which moves the label, only on active objects. Adding the index
    /// to m_list is what makes LateUpdate track the slot.
    /// </summary>
    public int AddHeadInfo_item(GameObject owner, string name, string colorstr)
    {
        if (owner == null || owner.transform == null) return -1;
        int index = FindEmptyHeadInfo_item();
        if (index < 0) return -1;
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        String headName = string.Empty;
        headName = name;

        m_itemInfo[index].mOwner = owner.transform;
        m_itemInfo[index].mName = name;
        m_itemInfo[index].mLabelName.text = headName;
        m_itemInfo[index].Show(true);

        Vector3 coordinate = m_itemInfo[index].mLabelName.transform.localPosition;
        coordinate.x -= (m_itemInfo[index].mLabelName.width / 2 + 10);

        m_list.Add(index);
        return index;
    }

    /// <summary>
    /// Linear scan for the first slot without an owner. For example, with slots 0 and 1 taken it
    /// returns 2, and with every slot taken it returns -1.
    /// </summary>
    int FindEmptyHeadInfo_item()
    {
        for (int i = 0; i < m_itemInfo.Length; i++)
        {
            if (m_itemInfo[i].mOwner == null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Ignores out-of-range indices. Otherwise it clears the text and owner, hides the label, and
    /// drops the index from m_list so LateUpdate stops moving it.
    /// </summary>
    public void RemoveHeadInfo_item(int index)
    {
        if (index < 0 || index >= m_itemInfo.Length) return;

        m_itemInfo[index].mLabelName.text = string.Empty;
        m_itemInfo[index].mName = string.Empty;
        m_itemInfo[index].mOwner = null;
        m_itemInfo[index].Show(false);
        if (!string.IsNullOrEmpty(m_itemInfo[index].mName))
        {
            if (mIconList.ContainsKey(m_itemInfo[index].mName))
            {
                foreach (var item in mIconList[m_itemInfo[index].mName])
                {
                    Destroy(item.Value.gameObject);
                }
                mIconList.Remove(m_itemInfo[index].mName);
            }
            if (mTitleName.ContainsKey(m_itemInfo[index].mName))
            {
                mTitleName.Remove(m_itemInfo[index].mName);
            }
        }
        // List.Remove deletes only the first occurrence and does nothing if the index is not
        // listed.
        m_list.Remove(index);
    }

    /// <summary>
    /// 根据owner位置更新HeadInfo的位置(每帧调用)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="index"></param>
    public void UpdateHeadInfoPos_item(GameObject owner, int index, Vector3 pos)
    {
        if (PlayerManager.Instance == null) return;
        // With a UI camera, the point is projected to screen space by the scene camera and then
        // back into world space by the UI camera. The label's local z is copied into the world z
        // before assignment, so only x and y follow the owner.
        if (UICamera.currentCamera != null)
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);

            Vector3 temp = m_itemInfo[index].mSubObjTransform.localPosition;
            worldPos.z = temp.z;
            m_itemInfo[index].mSubObjTransform.position = worldPos;
        }
        else
        {
            // Without a UI camera, the screen point is shifted so that the screen centre becomes
            // the origin and is truncated to whole units. On a 1920x1080 screen, the point
            // (1000.7, 600.2) becomes local (40, 60).
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            screenPos.x = screenPos.x - Screen.width / 2;
            screenPos.y = screenPos.y - Screen.height / 2;
            Transform trans = m_itemInfo[index].mSubObjTransform;
            trans.localPosition = new Vector3((int)screenPos.x, (int)screenPos.y, trans.localPosition.z);
        }
    }
    public List<int> m_bossgraveyList;
    public int m_bossgraveCount = 10;
    public HeadTexInfo[] m_bossgraveheadinfo;
    /// <summary>
    /// Same claim sequence as AddHeadInfo_item, on the boss-grave pool. It also looks for the
    /// owner's BodyBindTransform entry named "name" and stores the first match as mOwnerNameTrans.
    /// LateUpdate anchors the label there, and falls back to the owner position plus 2.0 on y when
    /// no match exists.
    /// </summary>
    public int AddHeadInfo_bossgrave(GameObject owner, string name, string colorstr)
    {
        if (owner == null || owner.transform == null) return -1;
        int index = FindEmptyHeadInfo_bossgrave();
        if (index < 0) return -1;
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        String headName = string.Empty;
        headName = name;

        m_bossgraveheadinfo[index].mOwner = owner.transform;
        m_bossgraveheadinfo[index].mName = name;
        m_bossgraveheadinfo[index].mLabelName.text = headName;
        m_bossgraveheadinfo[index].Show(true);

        Vector3 coordinate = m_bossgraveheadinfo[index].mLabelName.transform.localPosition;
        coordinate.x -= (m_bossgraveheadinfo[index].mLabelName.width / 2 + 10);

        m_bossgraveyList.Add(index);
        if (owner.GetComponent<BodyBindTransform>())
        {
            foreach (BodyBindTransformInfo item in owner.GetComponent<BodyBindTransform>().infos)
            {
                if (item.name == "name")
                {
                    m_bossgraveheadinfo[index].mOwnerNameTrans = item.bindtrans;
                    break;
                }
            }
        }
        return index;
    }

    int FindEmptyHeadInfo_bossgrave()
    {
        for (int i = 0; i < m_bossgraveheadinfo.Length; i++)
        {
            if (m_bossgraveheadinfo[i].mOwner == null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Also clears mOwnerNameTrans so that a reused slot does not anchor to the previous owner's
    /// bind point.
    /// </summary>
    public void RemoveHeadInfo_bossgrave(int index)
    {
        if (index < 0 || index >= m_bossgraveheadinfo.Length) return;

        m_bossgraveheadinfo[index].mLabelName.text = string.Empty;
        m_bossgraveheadinfo[index].mName = string.Empty;
        m_bossgraveheadinfo[index].mOwner = null;
        m_bossgraveheadinfo[index].mOwnerNameTrans = null;
        m_bossgraveheadinfo[index].Show(false);
        m_bossgraveyList.Remove(index);
    }

    /// <summary>
    /// Acts only on an index that is currently listed as in use. It writes content into the slot's
    /// mLabelWuxun, or logs and returns if that label is missing.
    /// </summary>
    public void UpdateHeadinfoContent_bossgrave(int index, string content)
    {
        if (!m_bossgraveyList.Contains(index))
        {
            return;
        }

        if (index < 0 || index >= m_bossgraveheadinfo.Length) return;
        var temp = m_bossgraveheadinfo[index];
        if (temp.mLabelWuxun == null)
        {
            Debug.LogError("bossgrave contentlable is null");
            return;
        }
        temp.mLabelWuxun.text = content;
    }

    /// <summary>
    /// 根据owner位置更新HeadInfo的位置(每帧调用)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="index"></param>
    public void UpdateHeadInfoPos_bossgrave(GameObject owner, int index, Vector3 pos)
    {
        if (PlayerManager.Instance == null) return;
        // Same two projection paths as UpdateHeadInfoPos_item, applied to the boss-grave slot.
        if (UICamera.currentCamera != null)
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);

            Vector3 temp = m_bossgraveheadinfo[index].mSubObjTransform.localPosition;
            worldPos.z = temp.z;
            m_bossgraveheadinfo[index].mSubObjTransform.position = worldPos;
        }
        else
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            screenPos.x = screenPos.x - Screen.width / 2;
            screenPos.y = screenPos.y - Screen.height / 2;
            Transform trans = m_bossgraveheadinfo[index].mSubObjTransform;
            trans.localPosition = new Vector3((int)screenPos.x, (int)screenPos.y, trans.localPosition.z);
        }
    }

    public int m_deliveryCount = 10;
    public HeadInfo[] m_deliveryheadinfo;
    public List<int> m_deliveryList;
    /// <summary>
    /// Builds the delivery pool: m_deliveryCount clones of cloneBodyDelyvery named "delivery i", on
    /// mRootObj's layer, each with only a name label and starting hidden.
    /// </summary>
    void InitAllHeadInfos_Delivery()
    {
        m_deliveryheadinfo = new HeadInfo[m_deliveryCount];
        m_deliveryList = new List<int>();
        for (int i = 0; i < m_deliveryheadinfo.Length; i++)
        {
            HeadInfo head = new HeadInfo();
            m_deliveryheadinfo[i] = head;
            GameObject obj = GameObject.Instantiate(cloneBodyDelyvery) as GameObject;
            obj.layer = mRootObj.layer;
            obj.name = "delivery " + i;
            obj.transform.parent = mRootObj.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = new Vector3(1, 1, 1);
            m_deliveryheadinfo[i].mSubObj = obj;
            m_deliveryheadinfo[i].mLabelName = obj.FindByTrans("name").GetComponent<UILabel>();
            m_deliveryheadinfo[i].Show(false);
        }
    }


    /// <summary>
    /// Same claim sequence as AddHeadInfo_item, on the delivery pool; the index is tracked in
    /// m_deliveryList.
    /// </summary>
    public int AddHeadInfo_delivery(GameObject owner, string name, string colorstr)
    {
        if (owner == null || owner.transform == null) return -1;
        int index = FindEmptyHeadInfo_delivery();
        if (index < 0) return -1;
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        String headName = string.Empty;
        headName = name;

        m_deliveryheadinfo[index].mOwner = owner.transform;
        m_deliveryheadinfo[index].mName = name;
        m_deliveryheadinfo[index].mLabelName.text = headName;
        m_deliveryheadinfo[index].Show(true);

        Vector3 coordinate = m_deliveryheadinfo[index].mLabelName.transform.localPosition;
        coordinate.x -= (m_deliveryheadinfo[index].mLabelName.width / 2 + 10);

        m_deliveryList.Add(index);
        return index;
    }

    /// <summary>
    /// Returns the lowest delivery slot without an owner, or -1 when all are taken.
    /// </summary>
    int FindEmptyHeadInfo_delivery()
    {
        for (int i = 0; i < m_deliveryheadinfo.Length; i++)
        {
            if (m_deliveryheadinfo[i].mOwner == null)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Ignores out-of-range indices. Otherwise it frees the slot, hides it and stops LateUpdate
    /// from tracking it.
    /// </summary>
    public void RemoveHeadInfo_delivery(int index)
    {
        if (index < 0 || index >= m_deliveryheadinfo.Length) return;

        m_deliveryheadinfo[index].mLabelName.text = string.Empty;
        m_deliveryheadinfo[index].mName = string.Empty;
        m_deliveryheadinfo[index].mOwner = null;
        m_deliveryheadinfo[index].Show(false);
        m_deliveryList.Remove(index);
    }

    /// <summary>
    /// 根据owner位置更新HeadInfo的位置(每帧调用)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="index"></param>
    public void UpdateHeadInfoPos_delivery(GameObject owner, int index, Vector3 pos)
    {
        if (PlayerManager.Instance == null) return;
        // Same two projection paths as UpdateHeadInfoPos_item, applied to the delivery slot.
        if (UICamera.currentCamera != null)
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);

            Vector3 temp = m_deliveryheadinfo[index].mSubObjTransform.localPosition;
            worldPos.z = temp.z;
            m_deliveryheadinfo[index].mSubObjTransform.position = worldPos;
        }
        else
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            screenPos.x = screenPos.x - Screen.width / 2;
            screenPos.y = screenPos.y - Screen.height / 2;
            Transform trans = m_deliveryheadinfo[index].mSubObjTransform;
            trans.localPosition = new Vector3((int)screenPos.x, (int)screenPos.y, trans.localPosition.z);
        }
    }

    /// <summary>
    /// Returns -1 while the main pool has not been built, for example when cloneBody was missing in
    /// Awake.
    /// </summary>
    int FindEmptyHeadInfo()
    {
        if (mHeadInfos == null)
        {
            return -1;
        }

        for (int i = 0; i < mHeadInfos.Length; i++)
        {
            if (mHeadInfos[i].mOwner == null)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Only ownerType 3 and 4 get decorations: forceid is converted to a sprite name by
    /// GetForceName, and the title list forwarded is a new empty list. Every other type gets a
    /// name-only head with no force, VIP, school, wuxun or titles, and clan 0.
    /// </summary>
    public int AddHeadInfo(GameObject owner, int ownerType, string name,
        uint forceid = 0, bool vip = false, int vipKind = -1, int viplevel = 0, string school = null, string wuxun = null, List<int> titleids = null, uint clanId = 0)
    {
        if (ownerType == 3 || ownerType == 4)
        {
            List<string> titlenames = new List<string>();
            string force = GetForceName(forceid);

            return AddHeadInfo(owner, ownerType, name, force, vip, viplevel, school, wuxun, titlenames, clanId);
        }

        // The explicit string cast routes this call to the overload that takes a force sprite
        // name.
        return AddHeadInfo(owner, ownerType, name, (string)null, false, 0, null, null, null, 0);

    }
    /// <summary>
    /// Claims the lowest free main slot, or returns -1 for a null owner or a full pool. The cloned
    /// object is renamed to the entity name, while SaveName keeps "headtext i". Show mode, owned
    /// titles and the NPC flag are reset because the slot may hold a previous owner's values. The
    /// returned index is what the other methods later read back through the controller's
    /// mHeadInfoIndex.
    /// </summary>
    public int AddHeadInfo(GameObject owner, int ownerType, string name,
        string force = null, bool isVip = false, int viplevel = 0, string school = null, string wuxun = null, List<string> titleidstrings = null, uint clanId = 0)
    {
        if (owner == null || owner.transform == null) return -1;
        int index = FindEmptyHeadInfo();
        if (index < 0) return -1;

        mHeadInfos[index].mOwner = owner.transform;
        mHeadInfos[index].mName = name;
        mHeadInfos[index].mSubObj.name = name;
        mHeadInfos[index].clanid = clanId;

        mHeadInfos[index].OnlyNameMode = false;
        mHeadInfos[index].ownedtitles.Clear();
        mHeadInfos[index].isNpc = false;

        bool bHasForce = !string.IsNullOrEmpty(force);
        if (bHasForce)
        {
            mHeadInfos[index].HasForce = true;
            mHeadInfos[index].mForceIcon.spriteName = force;
        }
        // The enabled state is always written, so a reused slot hides its force icon when no force
        // is given.
        mHeadInfos[index].mForceIcon.enabled = bHasForce;

        if (isVip)
        {
            mHeadInfos[index].HasVipIcon = true;
            mHeadInfos[index].mVipIcon.enabled = true;
        }
        else
        {
            mHeadInfos[index].HasVipIcon = false;
            mHeadInfos[index].mVipIcon.enabled = false;
        }

        // The VIP level sprite always starts hidden here.
        mHeadInfos[index].HasVipLevel = false;
        mHeadInfos[index].mVipLevel.enabled = false;

        bool bHasSchool = !string.IsNullOrEmpty(school);
        mHeadInfos[index].SetSchoolPosition(bHasForce);
        if (bHasSchool)
        {
            mHeadInfos[index].HasSchool = true;
            mHeadInfos[index].mSchool = school;
            mHeadInfos[index].mLabelSchool.text = school;
        }
        mHeadInfos[index].mLabelSchool.enabled = bHasForce;

        if (!string.IsNullOrEmpty(wuxun))
        {
            mHeadInfos[index].mwuxun = wuxun;
            mHeadInfos[index].mLabelWuxun.text = wuxun;
            mHeadInfos[index].haswuxun = true;
            mHeadInfos[index].mLabelWuxun.enabled = true;
        }

        // TitleNum grows by one here whatever the list length, and RefeshTitle shows one icon per
        // list entry, up to five.
        if (titleidstrings != null && titleidstrings.Count > 0)
        {
            mHeadInfos[index].TitleNum++;
            RefeshTitle(mHeadInfos[index], titleidstrings);
        }

        mHeadInfos[index].mLableSpeak.enabled = false;
        mHeadInfos[index].mSpriteSpeak.enabled = false;

        // The hide-bubble timer captures this HeadInfo object. Cancelling it stops a timer started
        // for the slot's previous owner from hiding the new owner's bubble.
        if (mHeadInfos[index].disableTalkTimer != 0)
        {
            FrameTimerHeap.DelTimer(mHeadInfos[index].disableTalkTimer);
            mHeadInfos[index].disableTalkTimer = 0;
        }
        mHeadInfos[index].UpdateAnchors();
        return index;

    }



    /// <summary>
    /// Refreshes the optional owner's head. Then, for every remote player, it resets the alliance
    /// to None and sets Teammate when the player's cid is in the team list and the player is not
    /// the local character. The local pk_state then overrides this. State 1 makes everyone an
    /// enemy, including teammates. State 2 makes everyone an enemy and then restores teammates, but
    /// only while team data exists. State 3 makes players with a different clanid enemies. State 4
    /// makes players of another camp enemies and refreshes them with isCamp true. Each id must be a
    /// key in both RemotePlayerInfos and RemotePlayerControllers.
    /// </summary>
    public void UpdateHeadDisplayNew(BaseController owner = null)
    {

        if (owner != null)
        {
            UpdateHeadDisplay(owner, false);
        }
        foreach (uint index in (RemotePlayerManager.Instance.RemotePlayerInfos.Keys))
        {
            uint id = index;
            RemotePlayerManager.Instance.RemotePlayerControllers[id].allianceType = AllianceType.None;
            UpdateHeadDisplay(RemotePlayerManager.Instance.RemotePlayerControllers[id], false);
            if (GameDataManager.teamData.teamdata != null)
            {
                for (int i = 0; i < GameDataManager.teamData.teamdata.Count; i++)
                {
                    // Each assignment is followed by an immediate UpdateHeadDisplay, so the label
                    // ends up coloured by the last alliance set in this pass.
                    if ((RemotePlayerManager.Instance.RemotePlayerInfos[id].cid == GameDataManager.teamData.teamdata[i].cid) && (PlayerManager.characterInfo.iid != id))
                    {
                        RemotePlayerManager.Instance.RemotePlayerControllers[id].allianceType = AllianceType.TeammateCharacter;
                        UpdateHeadDisplay(RemotePlayerManager.Instance.RemotePlayerControllers[id], false);
                    }
                }
            }
            if (PlayerManager.characterInfo.pk_state == 1)
            {
                RemotePlayerManager.Instance.RemotePlayerControllers[id].allianceType = AllianceType.EnemyCharacter;
                UpdateHeadDisplay(RemotePlayerManager.Instance.RemotePlayerControllers[id], false);
            }
            else if (PlayerManager.characterInfo.pk_state == 2)
            {
                if (GameDataManager.teamData.teamdata != null)
                {
                    RemotePlayerManager.Instance.RemotePlayerControllers[id].allianceType = AllianceType.EnemyCharacter;
                    UpdateHeadDisplay(RemotePlayerManager.Instance.RemotePlayerControllers[id], false);
                    for (int i = 0; i < GameDataManager.teamData.teamdata.Count; i++)
                    {
                        if ((RemotePlayerManager.Instance.RemotePlayerInfos[id].cid == GameDataManager.teamData.teamdata[i].cid) && (PlayerManager.characterInfo.iid != id))
                        {
                            RemotePlayerManager.Instance.RemotePlayerControllers[id].allianceType = AllianceType.TeammateCharacter;
                            UpdateHeadDisplay(RemotePlayerManager.Instance.RemotePlayerControllers[id], false);
                        }
                    }
                }
            }
            else if (PlayerManager.characterInfo.pk_state == 3)
            {
                // Example: a remote clanid of 7 against a local clanid of 5 marks that player as
                // an enemy, while equal ids leave the earlier alliance unchanged.
                if (RemotePlayerManager.Instance.RemotePlayerInfos[id].clanid != PlayerManager.characterInfo.clanid)
                {
                    RemotePlayerManager.Instance.RemotePlayerControllers[id].allianceType = AllianceType.EnemyCharacter;
                    UpdateHeadDisplay(RemotePlayerManager.Instance.RemotePlayerControllers[id], false);
                }
            }
            else if (PlayerManager.characterInfo.pk_state == 4)
            {
                if (RemotePlayerManager.Instance.RemotePlayerInfos[id].camp != PlayerManager.characterInfo.camp)
                {
                    RemotePlayerManager.Instance.RemotePlayerControllers[id].allianceType = AllianceType.EnemyCharacter;
                    UpdateHeadDisplay(RemotePlayerManager.Instance.RemotePlayerControllers[id], true);
                }
            }
        }
    }


    /// <summary>
    /// Ignores null owners and slots outside the pool, and leaves drop items untouched. The
    /// placeholder name "randpname" is replaced by the local player's name, and in OnlyNameMode a
    /// non-empty stored mName is kept instead of owner.Name. The name is wrapped in an alliance
    /// colour tag and closed with NGUI's "[-]"; a boss called X becomes "[800080]X[-]". For the
    /// local and remote characters, the school label is also re-rendered from the stored school and
    /// clanid.
    /// </summary>
    public void UpdateHeadDisplay(BaseController owner, bool isCamp = false, int mid = 0)
    {
        if (owner == null)
        {
            return;
        }

        int index = owner.mHeadInfoIndex;
        if (index < 0 || index >= mHeadInfos.Length)
        {
            return;
        }

        if (!(owner.ObType == ObjectType.DropItem))
        {
            string name;
            if (owner.Name.Equals("randpname"))
            {
                name = PlayerManager.Instance.getPlayerName();
            }
            else if (mHeadInfos[index].OnlyNameMode && !string.IsNullOrEmpty(mHeadInfos[index].mName))
            {
                name = mHeadInfos[index].mName;
            }
            else
            {
                name = owner.Name;
            }

            mHeadInfos[index].mLabelName.text = string.Format("{0}{1}[-]", GetAllianceColor(owner, mid), name);

            if (owner.ObType == ObjectType.MajorCharacter || owner.ObType == ObjectType.RemoteCharacter)
            {
                UpdateSchool(owner, mHeadInfos[index].mSchool, mHeadInfos[index].clanid, isCamp);
            }
        }
    }

    /// <summary>
    /// Switches the slot's display mode and writes the given name with its alliance colour. The
    /// name is also stored in mName so that UpdateHeadDisplay keeps it while OnlyNameMode is on. An
    /// index of -1 means the controller has no head.
    /// </summary>
    public void HeadInfoShowModeChange(BaseController bc, bool onlyName, string nameString)
    {
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }
        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        headInfo.HeadInfoShowModeChange(onlyName);
        headInfo.mLabelName.text = string.Format("{0}{1}[-]", GetAllianceColor(bc), nameString);
        headInfo.mName = nameString;
    }

    /// <summary>
    /// Unlike UpdateHeadDisplay, this writes the plain name without a colour tag.
    /// </summary>
    public void UpdateName(BaseController bc, string name)
    {
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }

        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        headInfo.mName = name;
        headInfo.mLabelName.text = name;
        headInfo.UpdateAnchors();
    }

    /// <summary>
    /// In OnlyNameMode the icon's enabled state is left alone, but HasForce and the sprite are
    /// still updated, so leaving the mode shows the new force. The icon's x position is not changed
    /// here.
    /// </summary>
    public void UpdateForce(BaseController bc, uint force = 0)
    {
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }

        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        string forceString = GetForceName(force);
        bool hasForce = !string.IsNullOrEmpty(forceString);
        if (!headInfo.OnlyNameMode)
        {
            headInfo.mForceIcon.enabled = hasForce;
        }
        headInfo.HasForce = hasForce;
        headInfo.mForceIcon.spriteName = forceString;
        headInfo.UpdateAnchors();
    }

    /// <summary>
    /// Force ids 1 and 2 map to sprite names. Id 0 and any other id return null, which every caller
    /// treats as "no force icon".
    /// </summary>
    public string GetForceName(uint forceid)
    {
        switch (forceid)
        {
            case 0:
                return null;
            case 1:
                return "正";
            case 2:
                return "邪";
            default:
                return null;
        }
    }

    /// <summary>
    /// The icon counts as present only when vip is true and viplevel is above 0; for example vip
    /// true with level 0 hides it. When vip is false, the icon is disabled even in OnlyNameMode,
    /// and the outer check then keeps it hidden.
    /// </summary>
    public void UpdateVip(BaseController bc, bool vip, uint viplevel)
    {
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }
        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        bool hasvip = viplevel > 0 ? vip : false;
        headInfo.HasVipIcon = hasvip;
        if (!vip)
        {
            headInfo.mVipIcon.enabled = false;
        }
        if (!headInfo.OnlyNameMode)
        {
            headInfo.mVipIcon.enabled = hasvip;
        }
        headInfo.UpdateAnchors();
    }

    public void UpdateVipLevel(BaseController bc, int viplevel, int vipkind)
    {
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }

        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        string vipString = null;
        bool hasVipLevel = !string.IsNullOrEmpty(vipString);
        headInfo.HasVipLevel = hasVipLevel;
        headInfo.mVipLevel.spriteName = vipString;
        if (!headInfo.OnlyNameMode)
        {
            headInfo.mVipLevel.enabled = hasVipLevel;
        }
        headInfo.UpdateAnchors();
    }

    /// <summary>
    /// A non-empty school is split on the separator character. With two or more parts the label
    /// becomes colour&lt;part0&gt;part1[-]; otherwise it becomes colour&lt;school&gt;[-]. The label
    /// then moves to SchoolY and is enabled unless OnlyNameMode is on. An empty or null school
    /// hides the label and moves it to NoSchoolY.
    /// </summary>
    public void UpdateSchool(BaseController bc, string school, uint clanid, bool isCamp = false)
    {
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }

        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        if (!string.IsNullOrEmpty(school))
        {
            string scname = string.Empty;
            string[] scna = school.split("倪");
            if (scna.Length > 1)
            {
                scname = string.Format("{0}<{1}>{2}[-]", GetClanColor(bc, clanid, isCamp), scna[0], scna[1]);
            }
            else
            {
                scname = string.Format("{0}<{1}>[-]", GetClanColor(bc, clanid, isCamp), school);
            }
            headInfo.mLabelSchool.text = scname;
            headInfo.mSchool = school;
            headInfo.HasSchool = true;
            headInfo.SetSchoolPosition(true);
            if (!headInfo.OnlyNameMode)
            {
                headInfo.mLabelSchool.enabled = true;
            }
            headInfo.clanid = clanid;
        }
        else
        {
            headInfo.mLabelSchool.enabled = false;
            headInfo.mSchool = null;
            headInfo.HasSchool = false;
            headInfo.SetSchoolPosition(false);
            headInfo.mSchool = school;
            headInfo.clanid = clanid;
        }
        // clanid is unsigned, so this catches only 0: without a clan the label stays hidden even
        // if it has text.
        if (clanid <= 0)
        {
            headInfo.mLabelSchool.enabled = false;
        }
        headInfo.UpdateAnchors();
    }

    public void UpdateWuxun(BaseController bc, string wuxun, bool show = false)
    {
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }

        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        bool hasWuxun = !string.IsNullOrEmpty(wuxun);
        if (!headInfo.OnlyNameMode)
        {
            headInfo.mLabelWuxun.enabled = hasWuxun;
        }
        headInfo.haswuxun = hasWuxun;
        headInfo.mwuxun = wuxun;
        headInfo.mLabelWuxun.text = wuxun;
        headInfo.UpdateAnchors();
    }

    /// <summary>
    /// The NPC flag is stored before refreshing, so RefeshTitle applies the NPC offset. Adding
    /// clears ownedtitles first, so a head holds at most one title and TitleNum becomes 1. Removing
    /// a title that is held drops it and decrements TitleNum; removing one that is not held only
    /// logs. An empty titleName only logs.
    /// </summary>
    public void UpdateTitles(BaseController bc, bool Add, string titleName, bool isNpc = false)
    {
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }

        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        headInfo.isNpc = isNpc;
        if (!string.IsNullOrEmpty(titleName))
        {
            if (Add)
            {
                headInfo.ownedtitles.Clear();
                if (!headInfo.ownedtitles.Contains(titleName))
                {
                    headInfo.ownedtitles.Add(titleName);
                    headInfo.TitleNum = 1;
                    if (headInfo.TitleNum > headInfo.mTitleIcons.Count)
                    {
                        Debug.LogError("title num is larger than design");
                        return;
                    }
                }
            }
            else
            {
                if (headInfo.ownedtitles.Contains(titleName))
                {
                    headInfo.ownedtitles.Remove(titleName);
                    headInfo.TitleNum--;
                }
                else
                {
                    Debug.LogError("no such a tile");
                }
            }
            RefeshTitle(headInfo, headInfo.ownedtitles);
        }
        else
        {
            Debug.LogError("what do you want to change?");
        }
    }

    /// <summary>
    /// Title slots are matched to list entries by position. For a slot with an entry, the atlas
    /// "&lt;title&gt;_atlas" starts loading asynchronously and the slot is enabled at once. Slots
    /// beyond the list are disabled. An empty entry logs and leaves its slot as it was.
    /// </summary>
    void RefeshTitle(HeadInfo headinfo, List<string> titles)
    {
        if (headinfo == null || titles == null)
        {
            Debug.LogError("error refesh titles");
            return;
        }

        for (int i = 0; i < headinfo.mTitleIcons.Count; i++)
        {
            if (i < titles.Count)
            {
                if (string.IsNullOrEmpty(titles[i]))
                {
                    Debug.LogError("input title is null or empty");
                    continue;
                }
                StartCoroutine(GetTitleAtlas(titles[i] + "_atlas", headinfo.mTitleIcons[i], headinfo.isNpc));
                headinfo.mTitleIcons[i].enabled = true;

            }
            else
            {
                headinfo.mTitleIcons[i].enabled = false;
            }
        }
        headinfo.UpdateAnchors();
        // For NPCs every icon is lowered by 33 units here, and GetTitleAtlas lowers each loaded
        // icon by another 33 once its atlas arrives. These offsets add to whatever Show has
        // applied.
        if (headinfo.isNpc)
        {
            foreach (var item in headinfo.mTitleIcons)
            {
                item.transform.localPosition -= new Vector3(0f, 33f, 0);
            }
        }
    }

    /// <summary>
    /// Unloads the icon's current atlas by name and detaches it. If LuaPanelManager exists, it then
    /// waits for the lower-cased atlas to load on that manager. A failed load is logged and leaves
    /// a null atlas. The icon must carry a UISpriteAnimation, which is rebuilt and restarted from
    /// its first frame with the new atlas. Without LuaPanelManager the icon is left with no atlas.
    /// </summary>
    System.Collections.IEnumerator GetTitleAtlas(string titleAtlasName, UISprite item, bool isNpc)
    {
        UIAtlas temp = null;
        if (item.atlas != null)
        {
            LuaHelper.UnloadObject(item.atlas.name);
            item.atlas = null;
        }

        if (LuaPanelManager.Instance != null)
        {
            yield return LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(titleAtlasName.ToLower(), (UIAtlas obj) =>
            {
                if (obj == null)
                {
                    Debug.LogError("Download title name failed  !!!  ===  " + titleAtlasName.ToLower());
                }
                temp = obj;
            }));
            item.atlas = temp;

            UISpriteAnimation usa = item.gameObject.GetComponent<UISpriteAnimation>();
            usa.RebuildSpriteList();
            usa.ResetToBeginning();
            usa.Play();
            if (isNpc)
            {
                item.transform.localPosition -= new Vector3(0f, 33f, 0);
            }
        }
    }

    /// <summary>
    /// The local character gets strmy. For a remote character, while the team list is non-empty,
    /// strblue is returned as soon as any entry in RemotePlayerInfos shares a cid with a team
    /// member, and strnor otherwise. With no team, strgreen is returned. All other object types get
    /// strnor.
    /// </summary>
    string GetClanColor(BaseController bs, uint clanid, bool isCamp)
    {
        string strnor = "[ffffff]";
        string strgreen = "[87CEFA]";
        string strmy = "[ffffff]";
        string strblue = "[00008B]";
        if (bs.ObType == ObjectType.MajorCharacter)
        {
            return strmy;
        }
        else if (bs.ObType == ObjectType.RemoteCharacter)
        {
            if (GameDataManager.teamData.teamdata != null && GameDataManager.teamData.teamdata.Count > 0)
            {
                foreach (var item in RemotePlayerManager.Instance.RemotePlayerInfos.Values)
                {
                    for (int i = 0; i < GameDataManager.teamData.teamdata.Count; i++)
                    {
                        if (item.cid == GameDataManager.teamData.teamdata[i].cid)
                        {
                            return strblue;
                        }
                    }
                }
            }
            else
            {
                return strgreen;
            }
        }
        return strnor;
    }

    /// <summary>
    /// Bosses and monsters get fixed colour tags. Characters and NPCs read the database name-colour
    /// table: 0 for the local character, 3 for an enemy, 2 for a teammate, 1 for any other remote
    /// character, and 4 for an NPC. Everything else is white.
    /// </summary>
    string GetAllianceColor(BaseController owner, int mid = 0)
    {
        string nameColor = "[ffffff]";
        DataBase database = SystemManager.database;
        switch (owner.ObType)
        {
            case ObjectType.Boss:
                return "[800080]";
            case ObjectType.Monster:
                return "[FF8000]";
            case ObjectType.MajorCharacter:
                return database.GetNameColor(0);
            case ObjectType.RemoteCharacter:
                if (owner.allianceType == AllianceType.EnemyCharacter)
                {
                    return database.GetNameColor(3);
                }
                if (owner.allianceType == AllianceType.TeammateCharacter)
                {
                    return database.GetNameColor(2);
                }
                return database.GetNameColor(1);
            case ObjectType.Npc:
                return database.GetNameColor(4);

            default:
                return nameColor;
        }
    }

    /// <summary>
    /// Resets every widget and flag so that a reused slot starts blank. Clearing mOwner is what
    /// makes FindEmptyHeadInfo hand the slot out again. clanid, isNpc and the object's name are
    /// left as they were, and AddHeadInfo overwrites them on reuse.
    /// </summary>
    public void RemoveHeadInfo(int index)
    {
        if (index < 0 || index >= mHeadInfos.Length)
        {
            return;
        }

        mHeadInfos[index].mLabelName.text = string.Empty;
        mHeadInfos[index].mName = null;

        mHeadInfos[index].mForceIcon.enabled = false;
        mHeadInfos[index].HasForce = false;

        mHeadInfos[index].mLabelSchool.enabled = false;
        mHeadInfos[index].HasSchool = false;
        mHeadInfos[index].mSchool = null;

        mHeadInfos[index].mLabelWuxun.enabled = false;
        mHeadInfos[index].haswuxun = false;
        mHeadInfos[index].mwuxun = null;

        mHeadInfos[index].mVipIcon.enabled = false;
        mHeadInfos[index].HasVipIcon = false;
        mHeadInfos[index].mVipLevel.enabled = false;
        mHeadInfos[index].HasVipLevel = false;

        for (int i = 0; i < mHeadInfos[index].mTitleIcons.Count; i++)
        {
            mHeadInfos[index].mTitleIcons[i].enabled = false;
        }
        mHeadInfos[index].TitleNum = 0;

        mHeadInfos[index].mOwner = null;
        mHeadInfos[index].Show(false);
        mHeadInfos[index].OnlyNameMode = false;
        mHeadInfos[index].ownedtitles.Clear();
        mHeadInfos[index].mLableSpeak.enabled = false;
        mHeadInfos[index].mSpriteSpeak.enabled = false;

        // Cancelling the pending hide timer keeps it from touching this slot after a new owner
        // claims it.
        if (mHeadInfos[index].disableTalkTimer != 0)
        {
            FrameTimerHeap.DelTimer(mHeadInfos[index].disableTalkTimer);
            mHeadInfos[index].disableTalkTimer = 0;
        }
    }

    /// <summary>
    /// Returns null for an index outside the pool.
    /// </summary>
    Transform GetHeadInfoOwner(int index)
    {
        if (index < 0 || index >= mHeadInfos.Length)
        {
            return null;
        }

        return mHeadInfos[index].mOwner.transform;
    }

    /// <summary>
    /// 根据owner位置更新HeadInfo的位置(每帧调用)
    /// </summary>
    /// <param name="owner"></param>
    /// <param name="index"></param>
    public void UpdateHeadInfoPos(GameObject owner, int index, Vector3 pos, bool canshow = true, bool isShield = false)
    {
        // Returns early for an out-of-range index, a null owner, or a slot now held by a different
        // owner, so a stale caller cannot move someone else's label.
        if (index < 0 || index >= mHeadInfos.Length || owner == null)
        {
            return;
        }
        if (mHeadInfos[index].mOwner != owner.transform)
        {
            return;
        }

        var remote = owner.GetComponentInParent<RemotePlayerController>();
        // When a remote player leaves the screen and is the current trade partner (cid equals
        // TradePid), the other-player head panel is closed if it is showing.
        if (remote != null)
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            if (screenPos.x < 0 || screenPos.y < 0 || screenPos.x > Screen.width || screenPos.y > Screen.height)
            {
                if (RemotePlayerManager.Instance.RemotePlayerInfos.ContainsKey(remote.IID))
                {
                    var tempremoteinfo = RemotePlayerManager.Instance.RemotePlayerInfos[remote.IID];
                    if (tempremoteinfo.cid == GUIManager.TradPanel.TradePid)
                    {
                        if (GUIManager.MainGUIPanel.otherPlayerHead.activeInHierarchy)
                        {
                            GUIManager.MainGUIPanel.ShowOtherPlayerHead(false, null);
                        }
                    }
                }
            }
        }

        // The label is hidden when the owner is inactive or canshow is false, unless isShield is
        // set, in which case it is still positioned and shown.
        if (!owner.activeInHierarchy && !isShield)
        {
            mHeadInfos[index].Show(false);
            return;
        }

        if (!canshow && !isShield)
        {
            mHeadInfos[index].Show(false);
            return;
        }

        // Same two projection paths as UpdateHeadInfoPos_item; the label is shown only after it
        // has been moved.
        if (UICamera.currentCamera != null)
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);

            Vector3 temp = mHeadInfos[index].mSubObjTransform.localPosition;
            worldPos.z = temp.z;
            mHeadInfos[index].mSubObjTransform.position = worldPos;
            mHeadInfos[index].Show(true);
        }
        else
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            screenPos.x = screenPos.x - Screen.width / 2;
            screenPos.y = screenPos.y - Screen.height / 2;
            Transform trans = mHeadInfos[index].mSubObjTransform;
            trans.localPosition = new Vector3((int)screenPos.x, (int)screenPos.y, trans.localPosition.z);
            mHeadInfos[index].Show(true);
        }
    }

    /// <summary>
    /// Maps ownerType to a name colour: 3 uses table entry 0, 4 uses a fixed red tag, 5 uses entry
    /// 4, and 1, 10 and any other type use white.
    /// </summary>
    string GetObjNameColor(GameObject owner, int ownerType)
    {
        string nameColor = "[ffffff]";
        DataBase database = SystemManager.database;
        if (ownerType == 3)
        {
            return database.GetNameColor(0);
        }
        if (ownerType == 4)
        {
            return "[FF0000]";
        }
        if (ownerType == 1 || ownerType == 10)
        {
            return nameColor;
        }
        if (ownerType == 5)
        {
            return database.GetNameColor(4);
        }
        return nameColor;
    }

    /// <summary>
    /// Maps ownerType to a title colour: 1 uses table entry 6, 5 uses entry 5, and every other type
    /// uses white.
    /// </summary>
    string GetObjTitleColor(int ownerType)
    {
        string titleColor = "[ffffff]";
        DataBase database = SystemManager.database;
        if (ownerType == 1)
        {
            return database.GetNameColor(6);
        }
        if (ownerType == 5)
        {
            return database.GetNameColor(5);
        }
        return titleColor;
    }

    public void OnSelfPlayerLevelChanged()
    {
    }

    /// <summary>
    /// Re-runs the full alliance pass, starting with the given controller.
    /// </summary>
    public void OnAllianceChanged(BaseController inst)
    {
        UpdateHeadDisplayNew(inst);
    }

    /// <summary>
    /// Unity runs LateUpdate after every Update, so the labels follow models that moved this frame.
    /// A recipient's head moves only when it has a slot and a loaded model with a cached name
    /// transform. The anchor sits 0.5 units above that transform. Monsters and bosses obey
    /// CanShowName, and monsters, bosses and remote characters pass their shield state.
    /// </summary>
    void LateUpdate()
    {
        if (PlayerManager.Instance == null)
        {
            return;
        }

        Dictionary<uint, BaseController>.Enumerator enumerator = PlayerManager.Instance.Recipients.GetEnumerator();
        while (enumerator.MoveNext())
        {
            KeyValuePair<uint, BaseController> item = enumerator.Current;

            if (item.Value.mHeadInfoIndex != -1)
            {
                if (item.Value.components != null)
                {
                    if (item.Value.CoreModel != null)
                    {
                        if (item.Value.cacheModelInfo != null)
                        {
                            if (item.Value.cacheModelInfo.nameTrans != null)
                            {
                                bool canshow = true;
                                bool isshield = false;
                                if (item.Value.ObType == ObjectType.Monster || item.Value.ObType == ObjectType.Boss)
                                {
                                    canshow = item.Value.CanShowName;
                                }


                                if (item.Value.ObType == ObjectType.Monster || item.Value.ObType == ObjectType.Boss || item.Value.ObType == ObjectType.RemoteCharacter)
                                {
                                    isshield = item.Value.IsShield();
                                }
                                var nameTrans = item.Value.cacheModelInfo.nameTrans;
                                if (nameTrans != null)
                                {
                                    var tempNameTransPos = nameTrans.position;
                                    tempNameTransPos.y += 0.5f;
                                    UpdateHeadInfoPos(item.Value.CoreModel, item.Value.mHeadInfoIndex, tempNameTransPos, canshow, isshield);
                                }
                                else
                                {
                                    var pos = item.Value.gameObject.transform.position;
                                    pos.y += 2.2f;

                                    UpdateHeadInfoPos(item.Value.gameObject, item.Value.mHeadInfoIndex, pos);
                                }
                            }
                        }
                    }
                }
            }

            // The minimap is updated for every recipient with a model, whether or not it has a
            // head slot.
            if (MiniMap.instance != null)
            {
                if (item.Value.CoreModel != null)
                {
                    MiniMap.instance.UpdatePos((int)item.Value.IID, item.Value.ObType, item.Value.CoreModel.transform.position);
                }
            }
        }
        // Disposed explicitly because the enumerator is driven by hand rather than by foreach.
        enumerator.Dispose();


        // Item labels sit 0.5 units above the owner and delivery labels 4 units above. When an
        // owner is null, the Remove call also deletes the index from the list being walked. The
        // entry that shifts into position i is then skipped until the next frame.
        for (int i = 0; i < m_list.Count; i++)
        {
            HeadInfo temp = m_itemInfo[m_list[i]];
            if (temp.mOwner != null)
            {
                Vector3 tempNameTransPos = temp.mOwner.position;
                tempNameTransPos.y += 0.5f;
                UpdateHeadInfoPos_item(temp.mOwner.gameObject, m_list[i], tempNameTransPos);
            }
            else
            {
                RemoveHeadInfo_item(m_list[i]);
            }
        }


        for (int i = 0; i < m_deliveryList.Count; i++)
        {
            HeadInfo temp = m_deliveryheadinfo[m_deliveryList[i]];
            if (temp.mOwner != null)
            {
                Vector3 tempNameTransPos = temp.mOwner.position;
                tempNameTransPos.y += 4;
                UpdateHeadInfoPos_delivery(temp.mOwner.gameObject, m_deliveryList[i], tempNameTransPos);
            }
            else
            {
                RemoveHeadInfo_delivery(m_deliveryList[i]);
            }
        }


        // Boss-grave labels use the owner's bound name transform when there is one, and otherwise
        // sit 2 units above the owner.
        for (int i = 0; i < m_bossgraveyList.Count; i++)
        {
            HeadTexInfo temp = m_bossgraveheadinfo[m_bossgraveyList[i]];
            if (temp.mOwner != null)
            {
                Vector3 tempNameTransPos;
                if (temp.mOwnerNameTrans)
                {
                    tempNameTransPos = temp.mOwnerNameTrans.position;
                }
                else
                {
                    tempNameTransPos = temp.mOwner.position;
                    tempNameTransPos.y += 2.0f;
                }
                UpdateHeadInfoPos_bossgrave(temp.mOwner.gameObject, m_bossgraveyList[i], tempNameTransPos);
            }
            else
            {
                RemoveHeadInfo_bossgrave(m_bossgraveyList[i]);
            }
        }

        // The pet bubble follows the pet while the player has a model and a pet; otherwise the
        // bubble label is hidden.
        if (PlayController.Instance.CoreModel != null && PlayController.Instance.components.petMgr.baobaocontroller != null)
        {
            UpdateEffPos(PlayController.Instance.components.petMgr.baobaocontroller.transform.position, PlayController.Instance.components.petMgr.baobaocontroller != null);
        }
        else if (EffSpeak != null)
        {
            NGUITools.SetActive(EffSpeak.gameObject, false);
        }
    }

    /// <summary>
    /// Bubble objects created on first use by UpdateEffPos and UpdateBosstalkPos.
    /// </summary>
    GameObject _petObj = null;
    GameObject _monsterObj = null;
    /// <summary>
    /// 是聊天气泡
    /// </summary>
    public void UpdateEffPos(Vector3 pos, bool canshow = true)
    {
        // On first use, clones cloneEffName as "eff" under the root, gives it its own UIPanel at
        // depth 10, and puts it and its children on layer 23. The clone starts inactive. The
        // bubble is placed only when a UI camera exists, offset by 0.2 and 0.1 and set to the
        // root's z.
        if (EffSpeak == null)
        {
            _petObj = GameObject.Instantiate(cloneEffName) as GameObject;
            _petObj.transform.parent = mRootObj.transform;
            _petObj.transform.localPosition = Vector3.zero;
            _petObj.transform.localScale = Vector3.one;
            _petObj.name = "eff";
            EffSpeak = _petObj.FindByTrans("name").GetComponent<UILabel>();
            var tempPanel = _petObj.AddComponent<UIPanel>();
            tempPanel.depth = 10;
            NGUITools.SetLayer(_petObj, 23);
            NGUITools.SetChildLayer(_petObj.transform, 23);
            NGUITools.SetActive(_petObj, false);
        }
        if (UICamera.currentCamera != null)
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
            worldPos.x += 0.2f;
            worldPos.y += 0.1f;
            worldPos.z = mRootObj.transform.position.z;
            _petObj.transform.position = worldPos;
        }
        // The bubble is hidden when canshow is false. A caller that wants it visible must activate
        // it, as ElfSpeak does.
        if (!canshow)
            _petObj.SetActive(false);        
    }

    public void ElfSpeak(BaseController elf, bool CanSpeak)
    {
        if (CanSpeak)
        {
            if (elf.IsValid() && elf.CacheTrans != null)
            {
                UpdateEffPos(elf.CacheTrans.position, true);
                // UnityEngine.Random.Range with ints excludes the upper bound, so for three tips
                // the index is 0, 1 or 2.
                List<LoadingTips> tips = SystemManager.database.PandaTalkTips((int)PlayerManager.characterInfo.level);
                if (tips == null)
                {
                    return;
                }
                int tipIndex = UnityEngine.Random.Range(0, tips.Count);
                string words = tips[tipIndex].str;
                if (!string.IsNullOrEmpty(words))
                {
                    EffSpeak.text = words;
                    if (!EffSpeak.gameObject.activeInHierarchy)
                    {
                        EffSpeak.gameObject.SetActive(true);
                    }
                    // Activated after UpdateEffPos has placed the bubble.
                    _petObj.SetActive(true);
                }
            }
        }
        else if (_petObj != null)
        {
            _petObj.SetActive(false);
        }
    }

    public void UpdateBosstalkPos(Vector3 pos)
    {
        // Creates the "bosstalk" bubble on first use, the same way as the pet bubble. It is placed
        // 0.1 right and 0.9 up from the projected point, and its active state is not changed here.
        if (monsterSpeak == null)
        {
            _monsterObj = GameObject.Instantiate(cloneEffName) as GameObject;
            _monsterObj.transform.parent = mRootObj.transform;
            _monsterObj.transform.localPosition = Vector3.zero;
            _monsterObj.transform.localScale = Vector3.one;
            _monsterObj.name = "bosstalk";
            monsterSpeak = _monsterObj.FindByTrans("name").GetComponent<UILabel>();
            var tempPanel = _monsterObj.AddComponent<UIPanel>();
            tempPanel.depth = 10;
            NGUITools.SetLayer(_monsterObj, 23);
            NGUITools.SetChildLayer(_monsterObj.transform, 23);
            NGUITools.SetActive(_monsterObj, false);
        }
        if (UICamera.currentCamera != null)
        {
            Vector3 screenPos = PlayerManager.Instance.cameraCurrent.WorldToScreenPoint(pos);
            Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
            worldPos.x += 0.1f;
            worldPos.y += 0.9f;
            worldPos.z = mRootObj.transform.position.z;
            _monsterObj.transform.position = worldPos;
        }
    }

    public void Updatemonstertalkpos(MonsterController monster)
    {
        // Keeps the bubble on a monster that can talk, is alive and is not leaving; otherwise the
        // bubble is hidden.
        if (monster.CacheTrans != null && monster.Cantalk && !monster.isDead() && !monster.IsLeave())
        {
            UpdateBosstalkPos(monster.CacheTrans.position);
        }
        else if (_monsterObj != null)
        {
            _monsterObj.SetActive(false);
        }
    }

    public void MonsterSpeak(MonsterController monster, bool CanSpeak)
    {
        if (CanSpeak)
        {
            if (monster.Cantalk && monster.CacheTrans != null && !monster.IsLeave())
            {
                UpdateBosstalkPos(monster.CacheTrans.position);
                // Tips depend on the local player's level and the monster's mid, and one is picked
                // at random like in ElfSpeak.
                List<MonstertalksTips> tips = SystemManager.database.BossTalkTips((int)PlayerManager.characterInfo.level, monster.mid);
                if (tips == null)
                {
                    return;
                }
                int tipIndex = UnityEngine.Random.Range(0, tips.Count);
                string words = tips[tipIndex].str;
                if (!string.IsNullOrEmpty(words))
                {
                    monsterSpeak.text = words;
                    if (!monsterSpeak.gameObject.activeInHierarchy)
                    {
                        monsterSpeak.gameObject.SetActive(true);
                    }
                    _monsterObj.SetActive(true);
                }
            }
        }
        else if (_monsterObj != null)
        {
            _monsterObj.SetActive(false);
        }
    }

    public void HeadSpeak(BaseController bc, string speakInfo)
    {
        // Does nothing when the key has no talk config or the controller has no head slot.
        TalkWordsConfig config = SystemManager.database.GetTalkWords(speakInfo);
        if (config == null)
        {
            return;
        }
        if (bc.mHeadInfoIndex == -1)
        {
            return;
        }

        var headInfo = GUIManager.headsDisplay.mHeadInfos[bc.mHeadInfoIndex];
        headInfo.mLableSpeak.text = config.speakWords;
        headInfo.mSpriteSpeak.enabled = true;
        headInfo.mLableSpeak.enabled = true;

        // Any earlier hide timer is cancelled first, so a new line restarts the countdown instead
        // of being cut short by the old one.
        if (headInfo.disableTalkTimer != 0)
        {
            FrameTimerHeap.DelTimer(headInfo.disableTalkTimer);
            headInfo.disableTalkTimer = 0;
        }
        // config.speakTime is multiplied by 1000 and truncated to uint, so 2.5 becomes 2500. When
        // the timer fires, it hides the bubble and clears the stored id.
        headInfo.disableTalkTimer = FrameTimerHeap.AddTimer((uint)(config.speakTime * 1000f), 0, () =>
        {
            if (headInfo != null)
            {
                headInfo.mSpriteSpeak.enabled = false;
                headInfo.mLableSpeak.enabled = false;
                headInfo.disableTalkTimer = 0;
            }
        });
    }
}
