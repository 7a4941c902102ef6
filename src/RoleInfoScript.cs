/*
 * Shows another player's character sheet from a query response packet: equipment slots, a 3D model
 * with an optional pet model, a name label and attribute labels. setVlaue stores the packet and
 * calls ShowPad, which builds the slot grids once (SetEquipments) and then runs OpenRoleEquip,
 * SetName and SetAttValues against the stored packet. curIndex picks between the regular equipment
 * layout (0) and the pos_baobao layout (1); AddEquipments and DelEquipments read it to map item
 * positions to slots. Close clears the slots through removeData and drops the packet. Update
 * drives an idle-then-turn loop on the pet model found by OpenRoleEquip.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetSocket;
using NetSocket.Request;

public class RoleInfoScript :PadBase
{
    /// <summary>
    /// Five slots each, built once by SetEquipments: left holds weapon, clothes, two cuff slots and
    /// shoe at indexes 0 to 4, in both modes.
    /// </summary>
    GuiBagItem[] gbisEquipmentItemsLeft;
    /// <summary>
    /// Index 0 is the necklace, 1 and 2 are the pair for cap1 items, and 3 and 4 are the pair for
    /// cap2 items.
    /// </summary>
    GuiBagItem[] gbisEquipmentItemsRight;
    /// <summary>
    /// Bottom row, filled only when curIndex is 0; ShowPad hides its transform when curIndex is 1.
    /// </summary>
    GuiBagItem[] gbisEquipmentItemsBottom;
	public Transform tfEquipmentLeft;
	public Transform tfEquipmentRight;
	public Transform tfEquipmentBottom;
	public GameObject goAttributePanel;
	public GameObject goRoleAtt;
	public UIAtlas roleAltas;
	public UILabel RoleName;
	public GuiModelBag modelParent;
	public GuiModelBag BaobaoParent;
	/// <summary>
	/// Packet set by setVlaue and read by SetName, SetAttValues and OpenRoleEquip, so those must
	/// not run before it is set; Close sets it back to null.
	/// </summary>
	NetSocket.Request.s2c_query_ply_info_res plyInfo;
	CharacterGene characterGene;
	public PartBindTransform equipBindTransform;
    /// <summary>
    /// Found on first drag and kept, so later drags skip the child search.
    /// </summary>
    UIDragRotation _dragRotate;
    /// <summary>
    /// One-shot callback: OnDisable invokes it and then clears it, so each assignment fires at most
    /// once.
    /// </summary>
    public Action OnCloseDo;
    /// <summary>
    /// Holds the packet's equip list itself (a reference, not a copy) or a fresh empty list when
    /// the packet has none.
    /// </summary>
    public List<EquipInfo> Tempequip = new List<EquipInfo>();
    /// <summary>
    /// 0 selects the regular slot mapping, 1 the pos_baobao mapping; set by ShowPad and read by
    /// AddEquipments and DelEquipments.
    /// </summary>
    private int curIndex;
    /// <summary>
    /// Animator on the first child of BaobaoParent, captured in the pet spawn callback; Update does
    /// nothing while it is null.
    /// </summary>
    private Animator PandaAni;

    /// <summary>
    /// Transform that Update rotates during the turn phase.
    /// </summary>
    public Transform AroundParent;
    /// <summary>
    /// Either 0 (idle phase) or 1 (turning phase) in Update; it is also fed to the animator's speed
    /// parameter.
    /// </summary>
    float speed;
    /// <summary>
    /// Guards the delayed switch to turning so that only one DelayAction is scheduled per idle
    /// phase.
    /// </summary>
    private bool _playAni = true;
    /// <summary>
    /// Delay passed to DelayAction before the pet starts turning.
    /// </summary>
    private int _waittime = 1500;
    /// <summary>
    /// NGUI color tags: charColor1 colors the attribute captions, charColor2 the base stats,
    /// charColor3 the other values; each colored run is closed with "[-]".
    /// </summary>
    string charColor1 = "[FBCD69FF]";
    string charColor2 = "[18FF00FF]";
    string charColor3 = "[DEF8EFFF]";
    /// <summary>
    /// The static GuiBagItem.NoCheckCarr flag stays true for as long as this pad is enabled and is
    /// set back to false in OnDisable.
    /// </summary>
    protected override void OnEnable()
    {
        GuiBagItem.NoCheckCarr = true;
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        GuiBagItem.NoCheckCarr = false;
        base.OnDisable();
        // Runs after the base disable, so the callback sees the pad already disabled.
        if (OnCloseDo != null)
        {
            OnCloseDo();
            OnCloseDo = null;
        }
    }


    /// <summary>
    /// Drags on the model area are routed to the rotation component of the spawned model.
    /// </summary>
    void Awake()
    {
        UIEventListener.Get(modelParent.gameObject).onDrag += OnDragObject;
    }

    /// <summary>
    /// Searches modelParent's children, inactive ones included, and takes the first UIDragRotation
    /// found.
    /// </summary>
    void OnDragObject(GameObject go, Vector2 deltaPos)
    {
        if (_dragRotate == null)
        {
            _dragRotate = modelParent.GetComponentsInChildren<UIDragRotation>(true)[0];
        }
        if (_dragRotate != null)
        {
            _dragRotate.OnDragObject(deltaPos);
        }
    }

    /// <summary>
    /// Slot arrays are built before any equipment is placed, because AddEquipments returns early
    /// while any of the arrays is null. Index 0 shows the bottom row and places the packet's
    /// regular items; index 1 hides the bottom row and maps pos_baobao items instead. Any other
    /// index only calls SetEquipments.
    /// </summary>
    public override void ShowPad(bool isShow, int index = 0)
    {
        base.ShowPad(isShow);
        if (isShow)
        {
            SetEquipments();
            // curIndex must be set before OpenRoleEquip, because AddEquipments decides on the
            // mapping from it.
            if (index == 0)
            {
                curIndex = 0;
                tfEquipmentBottom.gameObject.SetActive(true);
                OpenRoleEquip(plyInfo);
                SetName();
                SetAttValues();
            }
            else if (index == 1)
            {
                // Mode 1 keeps the bottom row hidden, because the pos_baobao mapping puts nothing
                // there.
                curIndex = 1;
                tfEquipmentBottom.gameObject.SetActive(false);
                SetName();
                SetAttValues();
                OpenRoleEquip(plyInfo);
            }
        }
    }

	/// <summary>
	/// removeData needs plyInfo and the slot arrays still in place, so the packet is cleared only
	/// after it runs. Hiding the pad also triggers OnDisable and with it OnCloseDo.
	/// </summary>
	public void Close()
	{
		removeData();
		plyInfo = null;
		ShowPad(false);
	}

    /// <summary>
    /// Stores the packet and opens the pad right away; cid only selects the backActlist entry that
    /// is removed afterwards.
    /// </summary>
    public void setVlaue(uint cid,NetSocket.Request.s2c_query_ply_info_res data)
    {
		if (plyInfo == null)
		{
			plyInfo = new NetSocket.Request.s2c_query_ply_info_res();
		}        
		plyInfo = data;
        // Mode 1 is chosen when the rank pad is open with rank type index 3 selected; every other
        // case opens the regular mode 0.
        if (GUIManager.PadRank.gameObject.activeSelf && GUIManager.PadRank.GetCurSelectedRankTypeIndex() == 3)
        {
            ShowPad(true, 1);
        }
        else
        {
            ShowPad(true, 0);
        }
        // The entry for this cid is dropped once the pad has been shown; a missing key is skipped.
        if (RemotePlayerManager.Instance.backActlist.ContainsKey(cid))
        {
            RemotePlayerManager.Instance.backActlist.Remove(cid);
        }
    }
    
	/// <summary>
	/// Creates the three five-slot grids once and keeps them for the pad's lifetime. If the bag's
	/// EquipmentPackIndexs is null nothing is created, and AddEquipments and DelEquipments then
	/// return without placing anything.
	/// </summary>
	public void SetEquipments()
	{
		if(PlayerManager.bagPacks.EquipmentPackIndexs==null)
		{
			return;
		}
		if(gbisEquipmentItemsLeft == null)
		{
			gbisEquipmentItemsLeft = GuiBagItemTools.instance.CreateGuiBagItems(tfEquipmentLeft,5,75,BagItemDiret.vertical,BagItemStartingPoint.down);
		}
		if(gbisEquipmentItemsRight == null)
		{
			gbisEquipmentItemsRight = GuiBagItemTools.instance.CreateGuiBagItems(tfEquipmentRight,5,75,BagItemDiret.vertical,BagItemStartingPoint.down);
		}
		if(gbisEquipmentItemsBottom == null)
		{
			// The bottom row runs horizontally from the right, while the side columns run
			// vertically from the bottom.
			gbisEquipmentItemsBottom = GuiBagItemTools.instance.CreateGuiBagItems(tfEquipmentBottom,5,76,BagItemDiret.horizontal,BagItemStartingPoint.right);
		}
    }



	/// <summary>
	/// Needs plyInfo to be non-null; it is called only from ShowPad after setVlaue has stored the
	/// packet.
	/// </summary>
	public void SetName()
    {
        RoleName.text = plyInfo.name;
    }

    /// <summary>
    /// A null equip list replaces Tempequip with an empty list, so no items are added for a player
    /// whose data has no equipment. Weapon, clothes and pet template ids
    /// collected here choose the model that gets spawned.
    /// </summary>
    private void OpenRoleEquip(NetSocket.Request.s2c_query_ply_info_res data)
	{
        if(data.equip!=null)
        {
            Tempequip = data.equip;
        }
        else
        {
            Tempequip = new List<EquipInfo>();
        }
        uint weaponTempID=0;
		bool isEduWeapon = false;
        uint clothTempID=0;
		bool isEduEquip = false;
        uint petTempID = 0;
        // Slots are not cleared here: single slots are overwritten and paired slots take the first
        // empty one, so items left from an earlier packet stay until removeData runs through
        // Close.
        for (int i = 0; i < Tempequip.Count; i++)
        {
            BagItem _item = BagItem.Create(BagItemType.Equement);
            _item.Init(Tempequip[i]);
            AddEquipments(_item);
            // The same "pos" template value is read again inside AddEquipments. If two items share
            // a position, the later one in the list supplies the model id.
            int _equipType = _item.GetBaseItemTempValue("pos")._int32;
            if (_equipType == (int)EquipmentPosType.pos_weapon)
                weaponTempID = Tempequip[i].tpid;
            else if (_equipType == (int)EquipmentPosType.pos_clothes)
                clothTempID = Tempequip[i].tpid;
            else if (_equipType == (int)EquipmentPosType.pos_pet)
                petTempID = Tempequip[i].tpid;

        }

		// An active edu_equip replaces the clothes template id from the equip list with the one
		// from the general config, looked up with the packet's carr; the weapon lookup below
		// passes -1 in that place.
		if (data.edu_equip != null && data.edu_equip.is_active)
		{
			clothTempID = (uint)LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_equip.id,data.edu_equip.line,(int)data.carr);
			isEduEquip = true;			
		}
				
		if (data.edu_weapon != null && data.edu_weapon.is_active)
		{			
			weaponTempID = (uint)LoadConfigManager.clientGeneralConfig.GetEduTpid(data.edu_weapon.id,data.edu_weapon.line,-1);
			isEduWeapon = true;		
		}

		// Zero template ids are passed on when no clothes or weapon was found; the two flags tell
		// the spawner that the ids came from the edu lookups.
		modelParent.SpawnGuiCharModel(modelParent.transform, (int)data.carr, (int)data.sex, (int)clothTempID, (int)weaponTempID,0f,isEduEquip,isEduWeapon);
		// The effect is added only for a positive noblv, together with the packet's camp.
		if(data.noblv>0)
		 	modelParent.AddWuxunEffectToModel((int)data.noblv,(int)data.camp);
		// pos_pet items get no slot in AddEquipments; their template id is used only here, to
		// spawn the pet model.
		if (petTempID != 0)
		{
			// The Animator is captured when the spawn callback runs, so Update starts animating
			// only after that.
			BaobaoParent.SpawnNuiModel(BaobaoParent.transform, (int)petTempID, 0, 0, delegate()
			                          {
				PandaAni = BaobaoParent.transform.GetChild(0).GetComponent<Animator>();
				
			});
		}
		else
		{
			// Without a pet, any pet model left from an earlier packet is removed.
			NGUITools.DestroyChildren(BaobaoParent.transform);
		}
    }
	/// <summary>
	/// Two-phase loop for the pet: idle with animator speed 0 until the delayed action sets speed
	/// to 1, then turn with speed 1 until the yaw is back near zero, then idle again. Each turning
	/// frame rotates by 1.8 degrees, so a full turn from zero back to zero takes 360 / 1.8 = 200
	/// frames.
	/// </summary>
	void Update()
	{
		if(PandaAni!=null)
		{
			// The animator parameter is written only once the Animator reports isInitialized.
			if(speed==0)
			{
				if(PandaAni.isInitialized)
				{
					PandaAni.SetFloat(Const.ParamHash_Speed, speed);
				}
				// _playAni goes false right after scheduling, so later idle frames do not queue
				// more delays; the callback and the end of a turn set it back to true.
				if(_playAni==true)
				{
					DelayAction(_waittime,()=>{
						speed = 1;
						_playAni = true;
					});
					_playAni = false;
				}
			}
			// This is a separate if, not an else, so a frame can do both phases: after the switch
			// to 1 the next frame turns at once.
			if(speed == 1)
			{
				if(PandaAni.isInitialized)
				{
					PandaAni.SetFloat(Const.ParamHash_Speed, speed);
				}
				// The axis is built from AroundParent's own world y position, and the angle is 1.8
				// degrees for each frame.
				AroundParent.Rotate(new Vector3(0, -AroundParent.position.y, 0), 1.8f);
				// eulerAngles.y lies in [0, 360), so the turn stops on the first frame whose yaw
				// is below 0.02.
				if(AroundParent.rotation.eulerAngles.y < 0.02f)
				{
					if(AroundParent.rotation.eulerAngles.y > -0.02f)
					{
						speed = 0;
						_playAni = true;
					}
				}
			}
		}
	}

    /// <summary>
    /// Hands every filled slot in the three rows to DelEquipments, which empties the slot that
    /// holds that item under the current curIndex mapping.
    /// </summary>
    private void removeData()
    {
        for (int i = 0; i < gbisEquipmentItemsRight.Length; i++)
        {
            if (gbisEquipmentItemsRight[i].bagItem!=null)
            {
                DelEquipments(gbisEquipmentItemsRight[i].bagItem);
            }
        }
        for (int i = 0; i < gbisEquipmentItemsLeft.Length; i++)
        {        
            if (gbisEquipmentItemsLeft[i].bagItem!=null)
            {
                DelEquipments(gbisEquipmentItemsLeft[i].bagItem);
            }
        }
        for (int i = 0; i < gbisEquipmentItemsBottom.Length; i++)
        {
            if (gbisEquipmentItemsBottom[i].bagItem != null)
            {
                DelEquipments(gbisEquipmentItemsBottom[i].bagItem);
            }
        }
        
    }

    /// <summary>
    /// Reads the item's "pos" template value and places it in a slot for the current mode.
    /// Single-slot positions overwrite their slot. Paired positions (cap1, cap2, cuff) fill the
    /// first empty slot of their pair, so two cuff items end up in left[2] and left[3]. The
    /// background sprites are set after the switch.
    /// </summary>
    public void AddEquipments(BagItem equip)
	{
		int equipLoc=0;
        // The guard holds until SetEquipments has built all three arrays, which needs the bag's
        // pack indexes to be present.
        if (gbisEquipmentItemsRight == null || gbisEquipmentItemsLeft == null || gbisEquipmentItemsBottom == null)
            return;
        equipLoc = equip.GetBaseItemTempValue("pos")._int32;
        // In mode 0 the pos_baobao positions are ignored, and in mode 1 all other positions are
        // ignored.
        if(curIndex == 0)
        { switch (equipLoc)
            {

                // cap1 items use right[1] and right[2], and cap2 items use right[3] and right[4],
                // so the two kinds never share a slot.
                case (int)EquipmentPosType.pos_cap1:
                    if (gbisEquipmentItemsRight[1].bagItem == null)
                    {
                        gbisEquipmentItemsRight[1].SetValue(equip);
                    }
                    else if (gbisEquipmentItemsRight[2].bagItem == null)
                    {
                        gbisEquipmentItemsRight[2].SetValue(equip);
                    }
                    else
                    {
                        if (gbisEquipmentItemsRight[1].bagItem != null)
                        {
                            if (gbisEquipmentItemsRight[1].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsRight[1].SetValue(equip);
                            }
                        }
                        else if (gbisEquipmentItemsRight[2].bagItem != null)
                        {
                            if (gbisEquipmentItemsRight[2].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsRight[2].SetValue(equip);
                            }
                        }
                    }
                    break;
                // The five bottom slots take auxiarmor (0), physicalclothes (1), pet_equipment
                // (2), partuqiqi (3) and partuqiqi2 (4).
                case (int)EquipmentPosType.pos_necklace:
                    gbisEquipmentItemsRight[0].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_clothes:
                    gbisEquipmentItemsLeft[1].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_auxiarmor:
                    gbisEquipmentItemsBottom[0].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_shoe:
                    gbisEquipmentItemsLeft[4].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_weapon:
                    gbisEquipmentItemsLeft[0].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_cuff:
                    if (gbisEquipmentItemsLeft[2].bagItem == null)
                    {
                        gbisEquipmentItemsLeft[2].SetValue(equip);
                    }
                    else if (gbisEquipmentItemsLeft[3].bagItem == null)
                    {
                        gbisEquipmentItemsLeft[3].SetValue(equip);
                    }
                    else
                    {
                        if (gbisEquipmentItemsLeft[2].bagItem != null)
                        {
                            if (gbisEquipmentItemsLeft[2].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsLeft[2].SetValue(equip);
                            }
                        }
                        else if (gbisEquipmentItemsLeft[3].bagItem != null)
                        {
                            if (gbisEquipmentItemsLeft[3].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsLeft[3].SetValue(equip);
                            }
                        }
                    }
                    break;
                case (int)EquipmentPosType.pos_physicalclothes:
                    gbisEquipmentItemsBottom[1].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_cap2:
                    if (gbisEquipmentItemsRight[3].bagItem == null)
                    {
                        gbisEquipmentItemsRight[3].SetValue(equip);
                    }
                    else if (gbisEquipmentItemsRight[4].bagItem == null)
                    {
                        gbisEquipmentItemsRight[4].SetValue(equip);
                    }
                    else
                    {
                        if (gbisEquipmentItemsRight[3].bagItem != null)
                        {
                            if (gbisEquipmentItemsRight[3].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsRight[3].SetValue(equip);
                            }
                        }
                        else if (gbisEquipmentItemsRight[4].bagItem != null)
                        {
                            if (gbisEquipmentItemsRight[4].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsRight[4].SetValue(equip);
                            }
                        }
                    }
                    break;
                case (int)EquipmentPosType.pos_partuqiqi:
                    gbisEquipmentItemsBottom[3].SetValue(equip);
                    break;
                // pos_mountwing1 and pos_pet have no slot; the pet is shown only as a model in
                // OpenRoleEquip.
                case (int)EquipmentPosType.pos_mountwing1:
                    break;
                case (int)EquipmentPosType.pos_pet:
                    break;
                case (int)EquipmentPosType.pos_pet_equipment:
                    gbisEquipmentItemsBottom[2].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_partuqiqi2:
                    gbisEquipmentItemsBottom[4].SetValue(equip);
                    break;
            }
           
        }
        else if (curIndex == 1)
        {
		// Mode 1 maps the pos_baobao positions onto the same left and right slot indexes as their
		// regular counterparts, and leaves the bottom row untouched.
		switch (equipLoc)
            {                
                case (int)EquipmentPosType.pos_baobao_weapon:
                    gbisEquipmentItemsLeft[0].SetValue(equip);
                    break;                
                case (int)EquipmentPosType.pos_baobao_clothes:
                    gbisEquipmentItemsLeft[1].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_baobao_cuff:
                    if (gbisEquipmentItemsLeft[2].bagItem == null)
                    {
                        gbisEquipmentItemsLeft[2].SetValue(equip);
                    }
                    else if (gbisEquipmentItemsLeft[3].bagItem == null)
                    {
                        gbisEquipmentItemsLeft[3].SetValue(equip);
                    }
                    else
                    {
                        if (gbisEquipmentItemsLeft[2].bagItem != null)
                        {
                            if (gbisEquipmentItemsLeft[2].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsLeft[2].SetValue(equip);
                            }
                        }
                        else if (gbisEquipmentItemsLeft[3].bagItem != null)
                        {
                            if (gbisEquipmentItemsLeft[3].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsLeft[3].SetValue(equip);
                            }
                        }
                    }
                    break;
                case (int)EquipmentPosType.pos_baobao_shoe:
                    gbisEquipmentItemsLeft[4].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_baobao_necklace:
                    gbisEquipmentItemsRight[0].SetValue(equip);
                    break;
                case (int)EquipmentPosType.pos_baobao_cap1:
                    if (gbisEquipmentItemsRight[1].bagItem == null)
                    {
                        gbisEquipmentItemsRight[1].SetValue(equip);
                    }
                    else if (gbisEquipmentItemsRight[2].bagItem == null)
                    {
                        gbisEquipmentItemsRight[2].SetValue(equip);
                    }
                    else
                    {
                        if (gbisEquipmentItemsRight[1].bagItem != null)
                        {
                            if (gbisEquipmentItemsRight[1].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsRight[1].SetValue(equip);
                            }
                        }
                        else if (gbisEquipmentItemsRight[2].bagItem != null)
                        {
                            if (gbisEquipmentItemsRight[2].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsRight[2].SetValue(equip);
                            }
                        }
                    }
                    break;
                case (int)EquipmentPosType.pos_baobao_cap2:
                    if (gbisEquipmentItemsRight[3].bagItem == null)
                    {
                        gbisEquipmentItemsRight[3].SetValue(equip);
                    }
                    else if (gbisEquipmentItemsRight[4].bagItem == null)
                    {
                        gbisEquipmentItemsRight[4].SetValue(equip);
                    }
                    else
                    {
                        if (gbisEquipmentItemsRight[3].bagItem != null)
                        {
                            if (gbisEquipmentItemsRight[3].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsRight[3].SetValue(equip);
                            }
                        }
                        else if (gbisEquipmentItemsRight[4].bagItem != null)
                        {
                            if (gbisEquipmentItemsRight[4].bagItem.info.id == equip.info.id)
                            {
                                gbisEquipmentItemsRight[4].SetValue(equip);
                            }
                        }
                    }
                    break;
            }
        }

		// These run on every call, whatever the mode and whether or not a slot was filled, so all
		// fifteen slots always carry their roleAltas sprite.
		gbisEquipmentItemsLeft[0].SetBackground("武器",roleAltas);
		gbisEquipmentItemsLeft[1].SetBackground("衣服",roleAltas);
		gbisEquipmentItemsLeft[2].SetBackground("护手",roleAltas);
		gbisEquipmentItemsLeft[3].SetBackground("护手",roleAltas);
		gbisEquipmentItemsLeft[4].SetBackground("鞋子",roleAltas);
		gbisEquipmentItemsRight[0].SetBackground("项链",roleAltas);
		gbisEquipmentItemsRight[1].SetBackground("耳环",roleAltas);
		gbisEquipmentItemsRight[2].SetBackground("耳环",roleAltas);	
		gbisEquipmentItemsRight[3].SetBackground("戒子",roleAltas);	
        gbisEquipmentItemsRight[4].SetBackground("戒子", roleAltas);	
		gbisEquipmentItemsBottom[0].SetBackground("内甲",roleAltas);
        gbisEquipmentItemsBottom[1].SetBackground("外甲", roleAltas);
        gbisEquipmentItemsBottom[2].SetBackground("宠物", roleAltas);
		gbisEquipmentItemsBottom[3].SetBackground("坐骑",roleAltas);
		gbisEquipmentItemsBottom[4].SetBackground("暗器",roleAltas);
    }
    
    /// <summary>
    /// Reverse of AddEquipments, with the same curIndex split and the same slot indexes.
    /// Single-slot positions are emptied whatever the item id is. For paired positions both slots
    /// are checked, and only the one whose item has the same info.id is emptied.
    /// </summary>
    public void DelEquipments(BagItem equip)
    {
        int equipLoc = 0;
        // Returns without doing anything while any slot array is missing.
        if (gbisEquipmentItemsRight == null || gbisEquipmentItemsLeft == null || gbisEquipmentItemsBottom == null)
            return;
        equipLoc = equip.GetBaseItemTempValue("pos")._int32;
        // An item whose position belongs to the other mode's mapping matches no case here, so its
        // slot is left filled.
        if (curIndex == 0)
        {
            switch (equipLoc)
            {

            
                // Both slots of the pair are checked with independent ifs, so the slot holding the
                // matching id is emptied whichever side it sits on.
                case (int)EquipmentPosType.pos_cap1:
                    if (gbisEquipmentItemsRight[1].bagItem != null)
                    {
                        if (gbisEquipmentItemsRight[1].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsRight[1].SetValue(null);
                        }
                    } 
		            if (gbisEquipmentItemsRight[2].bagItem != null)
                    {
                        if (gbisEquipmentItemsRight[2].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsRight[2].SetValue(null);
                        }
                    }
                    break;
                // For single-slot positions the equip argument is used only to read its position.
                case (int)EquipmentPosType.pos_necklace:
                    gbisEquipmentItemsRight[0].SetValue(null);
                    break;
                case (int)EquipmentPosType.pos_clothes:
                    gbisEquipmentItemsLeft[1].SetValue(null);
                    break;
                case (int)EquipmentPosType.pos_auxiarmor:
                    gbisEquipmentItemsBottom[0].SetValue(null);
                    break;
                case (int)EquipmentPosType.pos_shoe:
                    gbisEquipmentItemsLeft[4].SetValue(null);
                    break;
                case (int)EquipmentPosType.pos_weapon:
                    gbisEquipmentItemsLeft[0].SetValue(null);
                    break;
                case (int)EquipmentPosType.pos_cuff:

                    if (gbisEquipmentItemsLeft[2].bagItem != null)
                    {
                        if (gbisEquipmentItemsLeft[2].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsLeft[2].SetValue(null);
                        }
                    }
                    if (gbisEquipmentItemsLeft[3].bagItem != null)
                    {
                        if (gbisEquipmentItemsLeft[3].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsLeft[3].SetValue(null);
                        }
                    }
                    break;
                
                case (int)EquipmentPosType.pos_physicalclothes:
                    gbisEquipmentItemsBottom[1].SetValue(null);
                    break;
                case (int)EquipmentPosType.pos_cap2:

                    if (gbisEquipmentItemsRight[3].bagItem != null)
                    {
                        if (gbisEquipmentItemsRight[3].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsRight[3].SetValue(null);
                        }
                    }
                    if (gbisEquipmentItemsRight[4].bagItem != null)
                    {
                        if (gbisEquipmentItemsRight[4].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsRight[4].SetValue(null);
                        }
                    }
                    break;
                case (int)EquipmentPosType.pos_partuqiqi:
                    gbisEquipmentItemsBottom[3].SetValue(null);
                    break;
                // These two positions have no slot in AddEquipments either, so there is nothing to
                // empty.
                case (int)EquipmentPosType.pos_mountwing1:
                    break;
                case (int)EquipmentPosType.pos_pet:
                    break;
                case (int)EquipmentPosType.pos_pet_equipment:
                    gbisEquipmentItemsBottom[2].SetValue(null);
                    break;
                case (int)EquipmentPosType.pos_partuqiqi2:
                    gbisEquipmentItemsBottom[4].SetValue(null);
                    break;
            }

        }
        else if (curIndex == 1)
        {
		// Mode 1 only handles the pos_baobao positions and leaves the bottom row untouched.
		switch (equipLoc)
            {
		   
                case (int)EquipmentPosType.pos_baobao_weapon:
                    gbisEquipmentItemsLeft[0].SetValue(null);
                    break;
                
                case (int)EquipmentPosType.pos_baobao_clothes:
                    gbisEquipmentItemsLeft[1].SetValue(null);
                    break;
                case (int)EquipmentPosType.pos_baobao_cuff:
                    if (gbisEquipmentItemsLeft[2].bagItem != null)
                    {
                        if (gbisEquipmentItemsLeft[2].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsLeft[2].SetValue(null);
                        }
                    }
                    if (gbisEquipmentItemsLeft[3].bagItem != null)
                    {
                        if (gbisEquipmentItemsLeft[3].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsLeft[3].SetValue(null);
                        }
                    }
                    break;
                case (int)EquipmentPosType.pos_baobao_shoe:
                    gbisEquipmentItemsLeft[4].SetValue(null);
                    break;
                
                case (int)EquipmentPosType.pos_baobao_necklace:
                    gbisEquipmentItemsRight[0].SetValue(null);
                    break;
            
                case (int)EquipmentPosType.pos_baobao_cap1:
                    if (gbisEquipmentItemsRight[1].bagItem != null)
                    {
                        if (gbisEquipmentItemsRight[1].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsRight[1].SetValue(null);
                        }
                    }
                    if (gbisEquipmentItemsRight[2].bagItem != null)
                    {
                        if (gbisEquipmentItemsRight[2].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsRight[2].SetValue(null);
                        }
                    }
                    break;
                case (int)EquipmentPosType.pos_baobao_cap2:
                    if (gbisEquipmentItemsRight[3].bagItem != null)
                    {
                        if (gbisEquipmentItemsRight[3].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsRight[3].SetValue(null);
                        }
                    }
                    if (gbisEquipmentItemsRight[4].bagItem != null)
                    {
                        if (gbisEquipmentItemsRight[4].bagItem.info.id == equip.info.id)
                        {
                            gbisEquipmentItemsRight[4].SetValue(null);
                        }
                    }
                    break;
            }
        }


    }

	/// <summary>
	/// Writes the packet's stats into fixed child positions: goAttributePanel child 0 holds the
	/// combat score and child 1 the HP text and slider, while goRoleAtt has rows 0 to 23, each with
	/// two child labels. Changing the prefab's child order moves these values to other labels.
	/// </summary>
	public void SetAttValues()
	{
		// Nothing is written while the pad is inactive in the hierarchy; ShowPad calls this again
		// after it shows the pad.
		if (!gameObject.activeInHierarchy) return;
        // combpt is formatted through UIUtility.ConvertToSpecNum with the "z" option.
        goAttributePanel.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text =UIUtility.ConvertToSpecNum(plyInfo.combpt.ToString(),"z");
		goAttributePanel.transform.GetChild(1).GetChild(1).GetComponent<UILabel>().text = plyInfo.hp.ToString() + "/" + plyInfo.max_hp.ToString();
        // The float casts make the slider a fraction, for example 750 / 1000 = 0.75.
        goAttributePanel.transform.GetChild(1).GetChild(2).GetComponent<UISlider>().value = (float)plyInfo.hp / (float)plyInfo.max_hp;
        // The detailed rows are filled only while goRoleAtt is active; otherwise only the combat
        // score and HP are updated.
        if (goRoleAtt.activeInHierarchy)
        {
            // The value in brackets is looked up in the "skill_carrlvl" language group under the
            // key "carrlvl_" plus carrlvl, for example "carrlvl_2".
            goRoleAtt.transform.GetChild(0).GetChild(0).GetComponent<UILabel>().text = charColor1 + "레벨" +":  " +"[-]" + charColor3 + plyInfo.level+ "[-]  [FFD400]"+"("+SystemManager.database.GetLanguagePark("skill_carrlvl", ("carrlvl_" + plyInfo.carrlvl))+")"+"[-]";
			
            // The class name comes from camp, carr and carrlvl together.
            goRoleAtt.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text = charColor1  + "직업"+":  "+"[-]" + charColor3+PlayerManager.characterInfo.GetCarrName(plyInfo.camp,plyInfo.carr,plyInfo.carrlvl)+"[-]";
            goRoleAtt.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = charColor1 + "힘" + ":  " + "[-]" + charColor2 + plyInfo.str + "[-]";
            goRoleAtt.transform.GetChild(1).GetChild(1).GetComponent<UILabel>().text = charColor1 + "민첩" + ":  " + "[-]" + charColor2 + plyInfo.agi + "[-]";
            goRoleAtt.transform.GetChild(2).GetChild(0).GetComponent<UILabel>().text = charColor1 + "지력" + ":  " + "[-]" + charColor2 + plyInfo.inte + "[-]";
            goRoleAtt.transform.GetChild(2).GetChild(1).GetComponent<UILabel>().text = charColor1 + "체력" + ":  " + "[-]" + charColor2 + plyInfo.con + "[-]";
            // The attack shows as a range: with atk 100, atk_add 20, atk_min 5 and atk_max 15 the
            // label reads "125-135".
            goRoleAtt.transform.GetChild(3).GetChild(0).GetComponent<UILabel>().text = charColor1 + "공격" + ":  " + "[-]" + charColor3 + (plyInfo.atk + plyInfo.atk_add + plyInfo.atk_min).ToString() + "-" + (plyInfo.atk + plyInfo.atk_add + plyInfo.atk_max).ToString() + "[-]";
			// Second labels of rows 3 and 7 are cleared so no older text stays visible.
			goRoleAtt.transform.GetChild(3).GetChild(1).GetComponent<UILabel>().text = string.Empty;
            goRoleAtt.transform.GetChild(4).GetChild(0).GetComponent<UILabel>().text = charColor1 + "방어" + ":  " + "[-]" + charColor3 + plyInfo.def + "[-]";
            goRoleAtt.transform.GetChild(4).GetChild(1).GetComponent<UILabel>().text = charColor1 + "마법" + ":  " + "[-]" + charColor3 + plyInfo.mp + "[-]";
            goRoleAtt.transform.GetChild(5).GetChild(0).GetComponent<UILabel>().text = charColor1 + "무공" + ":  " + "[-]" + charColor3 + plyInfo.matk + "[-]";
            goRoleAtt.transform.GetChild(5).GetChild(1).GetComponent<UILabel>().text = charColor1 + "물리방어" + ":  " + "[-]" + charColor3 + plyInfo.mdef + "[-]";
			
            goRoleAtt.transform.GetChild(6).GetChild(0).GetComponent<UILabel>().text = charColor1 + "명중" + ":  " + "[-]" + charColor3 + plyInfo.atk_rate + "[-]";
            goRoleAtt.transform.GetChild(6).GetChild(1).GetComponent<UILabel>().text = charColor1 + "회피" + ":  " + "[-]" + charColor3 + plyInfo.miss_rate + "[-]";
			
            // Row 7 is a plain heading for the detailed rows below, with no value.
            goRoleAtt.transform.GetChild(7).GetChild(0).GetComponent<UILabel>().text = "상세속성";
			goRoleAtt.transform.GetChild(7).GetChild(1).GetComponent<UILabel>().text = string.Empty;
            // From row 8 on, caption and value sit in separate labels (child 0 and child 1)
            // instead of one combined label.
            goRoleAtt.transform.GetChild(8).GetChild(0).GetComponent<UILabel>().text = charColor1 + "치명타：" + "[-]";
            // These values are stored in tenths of a percent: exatk 250 shows as "25%".
            goRoleAtt.transform.GetChild(8).GetChild(1).GetComponent<UILabel>().text = charColor3 + (plyInfo.exatk / 10).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(9).GetChild(0).GetComponent<UILabel>().text = charColor1 + "물리치명타：" + "[-]";
            goRoleAtt.transform.GetChild(9).GetChild(1).GetComponent<UILabel>().text = charColor3  + (plyInfo.mexatk / 10).ToString() + "%"  + "[-]";

            goRoleAtt.transform.GetChild(10).GetChild(0).GetComponent<UILabel>().text = charColor1 + "물리명중：" + "[-]";
            goRoleAtt.transform.GetChild(10).GetChild(1).GetComponent<UILabel>().text = charColor3  + (plyInfo.matk_rate + plyInfo.matk_rate_add).ToString() + "[-]";

            goRoleAtt.transform.GetChild(11).GetChild(0).GetComponent<UILabel>().text = charColor1 + "물리회피：" + "[-]";
            goRoleAtt.transform.GetChild(11).GetChild(1).GetComponent<UILabel>().text = charColor3 + (plyInfo.mmiss_rate + plyInfo.mmiss_rate_add).ToString() + "[-]";

            goRoleAtt.transform.GetChild(12).GetChild(0).GetComponent<UILabel>().text = charColor1 + "공격 추가：" + "[-]";
            // The multipliers count from a baseline of 1000: atk_mul 1150 gives (1150 - 1000) / 10
            // = "15%". This line has no float cast, so the division follows the field's own
            // numeric type.
            goRoleAtt.transform.GetChild(12).GetChild(1).GetComponent<UILabel>().text = charColor3 + ((plyInfo.atk_mul - 1000) / 10).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(13).GetChild(0).GetComponent<UILabel>().text = charColor1 + "물리공격추가：" + "[-]";
            // The float cast keeps the fraction: matk_mul 1155 gives "15.5%".
            goRoleAtt.transform.GetChild(13).GetChild(1).GetComponent<UILabel>().text = charColor3 + ((float)(plyInfo.matk_mul - 1000) / 10f) + "%" + "[-]";

            goRoleAtt.transform.GetChild(14).GetChild(0).GetComponent<UILabel>().text = charColor1 + "방어 추가：" + "[-]";
            goRoleAtt.transform.GetChild(14).GetChild(1).GetComponent<UILabel>().text = charColor3 + ((float)(plyInfo.def_mul - 1000) / 10f) + "%" + "[-]";

            goRoleAtt.transform.GetChild(15).GetChild(0).GetComponent<UILabel>().text = charColor1 + "물리방어추가：" + "[-]";
            goRoleAtt.transform.GetChild(15).GetChild(1).GetComponent<UILabel>().text = charColor3 + ((plyInfo.mdef_mul - 1000) / 10).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(16).GetChild(0).GetComponent<UILabel>().text = charColor1 + "생명추가：" + "[-]";
            goRoleAtt.transform.GetChild(16).GetChild(1).GetComponent<UILabel>().text = charColor3 + ((plyInfo.hp_mul - 1000) / 10).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(17).GetChild(0).GetComponent<UILabel>().text = charColor1 + "추가대미지：" + "[-]";
            goRoleAtt.transform.GetChild(17).GetChild(1).GetComponent<UILabel>().text = charColor3  + (plyInfo.extra_add_all_atk_val / 10).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(18).GetChild(0).GetComponent<UILabel>().text = charColor1 + "대미지증가：" + "[-]";
            goRoleAtt.transform.GetChild(18).GetChild(1).GetComponent<UILabel>().text = charColor3 + ((plyInfo.direct_add_all_atk - 1000) / 10).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(19).GetChild(0).GetComponent<UILabel>().text = charColor1 + "대미지감소：" + "[-]";
			// A non-zero value is shown as its distance below 1000 in tenths, so 900 gives (1000 -
			// 900) / 10 = 10; zero is shown as 0.
			float scale =  plyInfo.direct_sub_all_atk_bak!=0 ? (1000-plyInfo.direct_sub_all_atk_bak)/10 : plyInfo.direct_sub_all_atk_bak;
            goRoleAtt.transform.GetChild(19).GetChild(1).GetComponent<UILabel>().text = charColor3  + scale + "%" + "[-]";

            goRoleAtt.transform.GetChild(20).GetChild(0).GetComponent<UILabel>().text = charColor1 + "방어무시：" + "[-]";
            // Plain tenths with no baseline: direct_sub_def 120 shows as "12%".
            goRoleAtt.transform.GetChild(20).GetChild(1).GetComponent<UILabel>().text = charColor3  + (plyInfo.direct_sub_def / 10).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(21).GetChild(0).GetComponent<UILabel>().text = charColor1 + "상대공격 감소：" + "[-]";
            goRoleAtt.transform.GetChild(21).GetChild(1).GetComponent<UILabel>().text = charColor3  + (plyInfo.direct_sub_atker_atk / 10).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(22).GetChild(0).GetComponent<UILabel>().text = charColor1 + "치명타피해：" + "[-]";
            // The float division keeps the fraction, so exper_add 125 shows as "12.5%".
            goRoleAtt.transform.GetChild(22).GetChild(1).GetComponent<UILabel>().text = charColor3  + ((float)plyInfo.exper_add / 10f).ToString() + "%" + "[-]";

            goRoleAtt.transform.GetChild(23).GetChild(0).GetComponent<UILabel>().text = charColor1 + "물리공격 치명타피해：" + "[-]";
            goRoleAtt.transform.GetChild(23).GetChild(1).GetComponent<UILabel>().text = charColor3  + ((float)plyInfo.mexper_add / 10f).ToString() + "%" + "[-]";
        }
	}
}
