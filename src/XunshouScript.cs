/*
 * Shows the player's pet breeder progress: the current pet and the next grade's pet side by side
 * with models, orbs, names, grade, stage stars, stat lines and the requirements for the next
 * level-up. ShowPad and UpdatePetInfo drive SetPetInfo, which reads the server and client breeder
 * configs for the current and next level, then refreshes the reward buttons and stat lines. Stat
 * lines come from two lists that petAttrShow builds once from the full pet config and that are
 * indexed by breeder level. Buttons send type 31 requests to level up or claim a grade reward.
 * Dragging a model adds a rotation component to it on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cross;
using NetSocket.Request;
using UnityEngine;

public class XunshouScript : PadBase
{
	public Transform attrlist;

	public Transform BgList;

	public UILabel CurPetName;

	public UILabel NextPetName;

	public UILabel Gradetxt;

	public UILabel leveltxt;

	public Transform StarList;

	public UILabel needlevel;

	public UILabel needpet_breeder_pt;

	private string curPetName;

	private string nextPetName;

	public GuiModelBag Modelpos;

	public GuiModelBag Modelpos2;

	public GuiBagItem Curorb;

	public GuiBagItem Nextorb;

	public GameObject ReceiveAWD;

	public GameObject ReceiveBtn;

	public UISprite CurPetGrade;

	public UISprite NextPetGrade;

	public UISprite CurPetPicName;

	public UISprite NextPetPicName;

	private UIDragRotation Modelrotation;

	private UIDragRotation Mode2rotation;

	protected List<Variant> _petValueItemArr;

	/// <summary>
	/// Taken from "jptpid" of the current level's client config; 0 when the level has no pet, which
	/// switches the name label to the no-pet text.
	/// </summary>
	protected uint _curPetTpid;

	/// <summary>
	/// Grade of the current breeder level, or 0 with no pet; getPetLevel turns it into the first
	/// level of that grade.
	/// </summary>
	private int _grade;

	/// <summary>
	/// Tpid of the model last spawned into Modelpos, so SetPetInfo respawns only when the pet
	/// changes.
	/// </summary>
	private int _lastCurModelID;

	private int _lastNextModelID;

	/// <summary>
	/// Built by petAttrShow. Index 0 holds all-zero stats and index n holds the stats of pet config
	/// n-1, so breeder level n reads index n.
	/// </summary>
	private List<Nobdata> _petAttrData;

	public Transform StarEffectTrs;

	public UISpriteAnimation StarEffect;

	public GameObject Effect;

	/// <summary>
	/// Cleared once no next grade exists and never set back here, so the next-grade model is not
	/// spawned again after that.
	/// </summary>
	private bool hasnextmodel = true;

	/// <summary>
	/// Index 0 holds the first config's full stats, the gain from no pet. Index n holds config n
	/// minus config n-1, so the last level has no entry.
	/// </summary>
	private List<Nobdata> _petNextAttrData = new List<Nobdata>();

	/// <summary>
	/// Star count last drawn; -1 after the pad is hidden, so the first _setStar after reopening
	/// records the count without playing the effect.
	/// </summary>
	private int starNum = -1;

	public override void ShowPad(bool isShow)
	{
		base.ShowPad(isShow);
		if (isShow)
		{
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("menu_game_pet");
			this.setPetShowData(PlayerManager.characterInfo.pet_breeder_lvl, PlayerManager.characterInfo.pet_breeder_pt);
			this.UpdatePetInfo();
            // Each show removes the handlers before adding them, so a reopened pad holds one of each.
            UIEventListener.Get(this.Modelpos.gameObject).onDrag -= this.OnDragObject;
            UIEventListener.Get(this.Modelpos.gameObject).onDrag += this.OnDragObject;
            UIEventListener.Get(this.Modelpos2.gameObject).onDrag -= this.OnDragObject2;
            UIEventListener.Get(this.Modelpos2.gameObject).onDrag += this.OnDragObject2;
		}
		else
		{
			// Resetting here keeps the star effect from playing when the pad reopens at a
			// different star count.
			this.starNum = -1;
		}
	}

	public void RefreshPetValueShowBuyItem()
	{
		if (!this.IsShow())
		{
			return;
		}
		Variant mdlg_Chainof_show_item = LoadConfigManager.clientGeneralConfig.getMdlg_Chainof_show_item("pet");
		if (mdlg_Chainof_show_item != null)
		{
			this.RefreshPetShowBuyItem(mdlg_Chainof_show_item);
		}
	}

	public void RefreshPetShowBuyItem(Variant arr)
	{
		if (arr == null || arr.Count == 0)
		{
			return;
		}
	}

	public void UpdatePetInfo()
	{
		if (!this.IsShow())
		{
			return;
		}
		this.RefreshPetValueShowBuyItem();
		this.SetPetInfo((int)PlayerManager.characterInfo.pet_breeder_lvl, PlayerManager.characterInfo.pet_breeder_pt);
	}

	public void SetPetInfo(int lvl, int pt)
	{
		if (!this.IsShow())
		{
			return;
		}
		// Three lookups: server and client config for the current level, and the server config for
		// lvl + 1, which holds the requirements for the next level-up.
		Variant pet_breeder = LoadConfigManager.svrGeneralConfig.GetPet_breeder(lvl);
		Variant petBreederConf = LoadConfigManager.clientGeneralConfig.GetPetBreederConf((uint)lvl);
		Variant pet_breeder2 = LoadConfigManager.svrGeneralConfig.GetPet_breeder(lvl + 1);
		if (pet_breeder != null)
		{
			// The model is spawned only for a real level and only when its tpid differs from the
			// last spawn, so repeated refreshes keep the existing model.
			if (lvl > 0 && this.Modelpos != null && petBreederConf != null && petBreederConf.ContainsKey("pet") && this._lastCurModelID != petBreederConf["pet"][0]["tpid"]._int)
			{
                this.Modelpos.SpawnNuiModel(this.Modelpos.transform, petBreederConf["pet"][0]["tpid"]._int, 110, -150, null);
                this._lastCurModelID = petBreederConf["pet"][0]["tpid"]._int;
			}
		}
		// Current grade, 0 with no pet; the next grade is looked up as num + 1.
		uint num;
		if (petBreederConf != null && lvl != 0)
		{
			this.Curorb.gameObject.SetActive(true);
			this.Curorb.SetValue(petBreederConf["pet"][0]["lsbztpid"]._int32);
			this._curPetTpid = petBreederConf["pet"][0]["jptpid"]._uint;
			num = petBreederConf["grade"]._uint;
			this._grade = petBreederConf["grade"]._int;
			this.Gradetxt.text = num + "급";
			// Stage within the grade is lvl - minlvl + 1. For example, with minlvl 6 and lvl 8
			// this shows stage 3 and fills three stars.
			this.leveltxt.text = "[fff004]" + ((long)lvl - (long)((ulong)petBreederConf["minlvl"]._uint) + 1L) + "단계";
			this._setStar((uint)lvl - petBreederConf["minlvl"]._uint + 1u);
			this.CurPetGrade.spriteName = num + "단계";
			this.CurPetPicName.gameObject.SetActive(true);
            this.CurPetPicName.spriteName = SystemManager.database.GetLanguagePark("itemname", petBreederConf["pet"][0]["tpid"]._int32.ToString());
			this.CurPetGrade.MakePixelPerfect();
			this.CurPetPicName.MakePixelPerfect();
		}
		else
		{
			this.Curorb.gameObject.SetActive(false);
			this._curPetTpid = 0u;
			num = 0u;
			this._grade = 0;
			this.Gradetxt.text = "0급";
			this.leveltxt.text = "[fff004]0단계";
			this._setStar(0u);
			this.CurPetGrade.spriteName = string.Empty;
			this.CurPetPicName.spriteName = string.Empty;
			this.CurPetPicName.gameObject.SetActive(false);
		}
		this.ShowPetAwd();
		string text = SystemManager.database.GetLanguagePark("mdlg_chainfo", "pet_name");
		string text2 = string.Empty;
		if (this._curPetTpid != 0u)
		{
			text2 = SystemManager.database.GetLanguagePark("itemname", _curPetTpid.ToString());
            string text3;
			if (pet_breeder.ContainsKey("color"))
			{
				text3 = pet_breeder["color"]._str;
			}
			else
			{
				Variant item_conf = LoadConfigManager.svrItemConfig.get_item_conf(this._curPetTpid);
				text3 = UIUtility.GetItemColorbyQual(item_conf["conf"]["qual"]._int, false);
			}
			text = text3 + text2;
			// The label shows the grade number plus a localized suffix; the colored name built
			// above is not shown here.
			this.CurPetName.text = "[8DF900]" + num + SystemManager.database.GetLanguagePark("ui_text","mdlg_chainfo_198");
		}
		else
		{
			this.CurPetName.text = SystemManager.database.GetLanguagePark("mdlg_chainfo", "nopet");
			this.CurPetGrade.spriteName = string.Empty;
			this.CurPetPicName.spriteName = string.Empty;
		}
		string text4 = string.Empty;
		// With no pet num is 0, so grade 1 is shown as the next pet.
		Variant petBreederConfBygrade = LoadConfigManager.clientGeneralConfig.GetPetBreederConfBygrade(num + 1u);
		if (petBreederConfBygrade != null)
		{
			// The next model comes from the client config five levels ahead, the same stage in the
			// next grade, matching the five levels per grade in getPetLevel. For example, lvl 3
			// reads lvl 8.
			Variant petBreederConf2 = LoadConfigManager.clientGeneralConfig.GetPetBreederConf((uint)(lvl + 5));
			if (hasnextmodel && this.Modelpos2 != null && petBreederConf2 != null && petBreederConf2.ContainsKey("pet") && this._lastNextModelID != petBreederConf2["pet"][0]["tpid"]._int)
			{
                this.Modelpos2.SpawnNuiModel(this.Modelpos2.transform, petBreederConf2["pet"][0]["tpid"]._int, 110, -150, null);
                this._lastNextModelID = petBreederConf2["pet"][0]["tpid"]._int;
			}
			this.Nextorb.gameObject.SetActive(true);
			this.Nextorb.SetValue(petBreederConf2["pet"][0]["lsbztpid"]._int32);
			text = SystemManager.database.GetLanguagePark("mdlg_chainfo", "pet_name");
			text4 = SystemManager.database.GetLanguagePark("itemname", petBreederConfBygrade["pet"][0]["jptpid"]._int.ToString());
            string text3;
			if (petBreederConfBygrade.ContainsKey("color"))
			{
				text3 = petBreederConfBygrade["color"]._str;
			}
			else
			{
				Variant item_conf = LoadConfigManager.svrItemConfig.get_item_conf(petBreederConfBygrade["pet"][0]["jptpid"]._uint);
				text3 = UIUtility.GetItemColorbyQual(item_conf["conf"]["qual"]._int, false);
			}
			this.nextPetName = text3 + text4;
			this.NextPetGrade.spriteName = petBreederConfBygrade["grade"]._str + "단계";
			this.NextPetPicName.gameObject.SetActive(true);
            this.NextPetPicName.spriteName = SystemManager.database.GetLanguagePark("itemname", petBreederConfBygrade["pet"][0]["tpid"]._int32.ToString());
            this.NextPetGrade.MakePixelPerfect();
			this.NextPetPicName.MakePixelPerfect();
            this.NextPetName.text = "[fff004]" + (num + 1u) + SystemManager.database.GetLanguagePark("ui_text", "mdlg_chainfo_198");
			// The required player level comes from the first "attchk" entry when it is named
			// "level".
			if (pet_breeder2["attchk"] != null && pet_breeder2["attchk"][0]["name"]._str == "level")
			{
				this._setNeedlevel(pet_breeder2["attchk"][0]["min"]._uint, false);
			}
			if (pet_breeder2.ContainsKey("pet_breeder_pt"))
			{
				this._setNeedbreeder(pet_breeder2["pet_breeder_pt"]._int, false);
			}
		}
		else
		{
			// With no higher grade, both requirement labels switch to their max-level form.
			hasnextmodel = false;
			this.Nextorb.gameObject.SetActive(false);
			this.NextPetName.text = string.Empty;
			this._setNeedlevel(0u, true);
			this._setNeedbreeder(0, true);
			this.NextPetGrade.spriteName = string.Empty;
			this.NextPetPicName.spriteName = string.Empty;
			this.NextPetPicName.gameObject.SetActive(false);
		}
		// Stat lines are redrawn from the player's current level after every info refresh.
		this.setPetShowData(PlayerManager.characterInfo.pet_breeder_lvl, PlayerManager.characterInfo.pet_breeder_pt);
	}

	/// <summary>
	/// Picks the award entry whose level equals the first level of the current grade: awd 0 hides
	/// both objects, 1 shows the claim button and 2 shows the received marker. When no entry
	/// matches, both keep their previous state.
	/// </summary>
	private void ShowPetAwd()
	{
		int pet_breeder_lvl = (int)PlayerManager.characterInfo.pet_breeder_lvl;
		if (pet_breeder_lvl == 0)
		{
			this.ReceiveAWD.SetActive(false);
			this.ReceiveBtn.SetActive(false);
			return;
		}
		if (PlayerManager.characterInfo.pet_breeder_awd != null && PlayerManager.characterInfo.pet_breeder_awd.Count >= 0)
		{
			for (int i = 0; i < PlayerManager.characterInfo.pet_breeder_awd.Count; i++)
			{
				msg_pet_breeder_awd msg_pet_breeder_awd = PlayerManager.characterInfo.pet_breeder_awd[i];
				if (this.getPetLevel() == msg_pet_breeder_awd.level)
				{
					if (msg_pet_breeder_awd.awd == 0u)
					{
						this.ReceiveAWD.SetActive(false);
						this.ReceiveBtn.SetActive(false);
					}
					else if (msg_pet_breeder_awd.awd == 1u)
					{
						this.ReceiveAWD.SetActive(false);
						this.ReceiveBtn.SetActive(true);
					}
					else if (msg_pet_breeder_awd.awd == 2u)
					{
						this.ReceiveAWD.SetActive(true);
						this.ReceiveBtn.SetActive(false);
					}
				}
			}
			return;
		}
	}

	protected void petAttrShow()
	{
		// Runs once; later calls reuse the lists until they are set back to null.
		if (this._petAttrData == null)
		{
			this._petAttrData = new List<Nobdata>();
			this._petNextAttrData = new List<Nobdata>();
			List<Variant> allPetConf = LoadConfigManager.svrGeneralConfig.GetAllPetConf();
			for (int i = 0; i < allPetConf.Count; i++)
			{
				Variant variant = allPetConf[i];
				Nobdata nobdata = new Nobdata();
				// The first pass also adds the zero-stat entry and the first config's full stats
				// as its gain, before the common code below adds config 0 itself.
				if (i == 0)
				{
					if (variant != null)
					{
                        nobdata.atts = GUIManager.WuxunPanel.getAtt(new Dictionary<string, int>
						{
							{
								"atk_in_add",
								0
							},
							{
								"def_in_add",
								0
							},
							{
								"hp_in_add",
								0
							},
							{
								"mp_add",
								0
							},
							{
								"atk_rate_in_add",
								0
							},
							{
								"miss_rate_in_add",
								0
							}
						});
						nobdata.Combpt = UIUtility.GetAttToCombpt(new Dictionary<string, int>
						{
							{
								"atk_in_add",
								0
							},
							{
								"def_in_add",
								0
							},
							{
								"hp_in_add",
								0
							},
							{
								"mp_add",
								0
							},
							{
								"atk_rate_in_add",
								0
							},
							{
								"miss_rate_in_add",
								0
							}
						}, null);
					}
					this._petAttrData.Add(nobdata);
					nobdata = new Nobdata();
					Variant variant2 = allPetConf[0];
					Dictionary<string, int> dictionary = new Dictionary<string, int>();
					for (int j = 0; j < variant2["att"][0].Count; j++)
					{
						dictionary.Add(variant2["att"][0].StrKeys[j], variant2["att"][0]._dct[j]._int);
					}
					nobdata.atts = GUIManager.WuxunPanel.getAtt(dictionary);
					nobdata.Combpt = UIUtility.GetAttToCombpt(dictionary, null);
					this._petNextAttrData.Add(nobdata);
					nobdata = new Nobdata();
				}
				{
					if (variant != null && variant.ContainsKey("att"))
					{
						Dictionary<string, int> dictionary2 = new Dictionary<string, int>();
						for (int k = 0; k < variant["att"][0].Count; k++)
						{
							dictionary2.Add(variant["att"][0].StrKeys[k], variant["att"][0]._dct[k]._int);
						}
						nobdata.atts = GUIManager.WuxunPanel.getAtt(dictionary2);
						nobdata.Combpt = UIUtility.GetAttToCombpt(dictionary2, null);
						this._petAttrData.Add(nobdata);
					}
					if (i < allPetConf.Count - 1)
					{
						Nobdata nobdata2 = new Nobdata();
						Variant variant4 = allPetConf[i + 1];
						Dictionary<string, int> dictionary3 = new Dictionary<string, int>();
						for (int l = 0; l < variant4["att"][0].Count; l++)
						{
							// Gains subtract by position, so consecutive configs must list the
							// same stat keys in the same order. For example, atk 100 then 150
							// gives a gain of 50.
							dictionary3.Add(variant4["att"][0].StrKeys[l], variant4["att"][0]._dct[l]._int - variant["att"][0]._dct[l]._int);
						}
						nobdata2.atts = GUIManager.WuxunPanel.getAtt(dictionary3);
						nobdata2.Combpt = UIUtility.GetAttToCombpt(dictionary3, null);
						this._petNextAttrData.Add(nobdata2);
					}
				}
			}
		}
	}

	/// <summary>
	/// Level n reads index n in both caches; at the last level there is no next gain and none
	/// is passed.
	/// </summary>
	private void setPetShowData(uint lvl, int pt)
	{
		Nobdata nobdata = new Nobdata();
		Nobdata nobdata2 = null;
		if (this._petAttrData == null)
		{
			this.petAttrShow();
		}
		if (lvl > 0u)
		{
			nobdata = this._petAttrData[(int)lvl];
			if ((ulong)lvl < (ulong)((long)this._petNextAttrData.Count))
			{
				nobdata2 = this._petNextAttrData[(int)lvl];
			}
		}
		else if (lvl == 0u)
		{
			// Level 0 shows zero stats, with the first pet's full stats as the next-stage gain.
			nobdata = this._petAttrData[0];
			nobdata2 = this._petNextAttrData[0];
		}
		this.SetPetAttrInfo(nobdata, nobdata2);
	}

	/// <summary>
	/// Each attrlist row has three labels: stat name, current value, and the next-stage value in
	/// green or empty at max. Rows past the stat count are hidden and not shown again here.
	/// </summary>
	private void SetPetAttrInfo(Nobdata temp, Nobdata next = null)
	{
		for (int i = 0; i < temp.atts.Count; i++)
		{
			if (this.attrlist != null)
			{
				this.attrlist.GetChild(i).GetChild(0).GetComponent<UILabel>().text = temp.atts[i].str;
				this.attrlist.GetChild(i).GetChild(1).GetComponent<UILabel>().text = temp.atts[i].str2;
				if (next != null)
				{
					this.attrlist.GetChild(i).GetChild(2).GetComponent<UILabel>().text = "[00ff00]" + string.Format("（다음단계：{0})", next.atts[i].str2);
				}
				else
				{
					this.attrlist.GetChild(i).GetChild(2).GetComponent<UILabel>().text = string.Empty;
				}
			}
		}
		for (int j = temp.atts.Count; j < this.attrlist.childCount; j++)
		{
			this.attrlist.GetChild(j).gameObject.SetActive(false);
		}
		int num;
		if (temp.atts.Count % 2 != 0)
		{
			// Background strips cover two rows each, rounded up. For example, 5 stats need 3
			// strips and 4 stats need 2; later strips are hidden.
			num = (temp.atts.Count + 1) / 2;
		}
		else
		{
			num = temp.atts.Count / 2;
		}
		for (int k = 0; k < this.BgList.transform.childCount; k++)
		{
            if (k + 1 > num)
			{
				this.BgList.transform.GetChild(k).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Fills the first num stars and empties the rest. When the count changes to a non-zero value,
	/// the effect moves onto the newest star, plays, and hides after one second.
	/// </summary>
	private void _setStar(uint num)
	{
		for (int i = 0; i < (int)num; i++)
		{
			this.StarList.GetChild(i).GetComponent<UISprite>().spriteName = "星星";
		}
		for (int j = (int)num; j < this.StarList.childCount; j++)
		{
			this.StarList.GetChild(j).GetComponent<UISprite>().spriteName = "星星空";
		}
		if (this.starNum != -1 && this.starNum != (int)num && num > 0u)
		{
			this.StarEffectTrs.gameObject.SetActive(true);
			this.StarEffectTrs.parent = this.StarList.GetChild((int)num - 1);
			this.StarEffectTrs.localPosition = Vector3.zero;
			this.StarEffect.ResetToBeginning();
			this.StarEffect.Play();
			// Cancelling first restarts the one-second timer, so quick changes hide the effect one
			// second after the last one.
			base.CancelInvoke("SetStarEffectFalse");
			base.Invoke("SetStarEffectFalse", 1f);
		}
		this.starNum = (int)num;
	}

	private void SetStarEffectFalse()
	{
		this.StarEffectTrs.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows "current/required" player level, in red when the player is below it; max shows fixed
	/// top-grade text instead.
	/// </summary>
	private void _setNeedlevel(uint level, bool max = false)
	{
		if (this.needlevel != null)
		{
			if (max)
			{
				this.needlevel.text = "최고등급";
			}
			else
			{
				string text = string.Empty;
				if (level > PlayerManager.characterInfo.level)
				{
					text = "[ff2728]";
				}
				else
				{
					text = string.Empty;
				}
				this.needlevel.text = string.Concat(new object[]
				{
					text,
					PlayerManager.characterInfo.level,
					"/",
					level
				});
			}
		}
	}

	/// <summary>
	/// Shows "current/required" breeder points: red when short, green with Effect turned on when
	/// enough.
	/// </summary>
	private void _setNeedbreeder(int breeder, bool max = false)
	{
		this.Effect.SetActive(false);
		if (this.needpet_breeder_pt != null)
		{
			if (max)
			{
				this.needpet_breeder_pt.text = string.Concat(new object[]
				{
					PlayerManager.characterInfo.pet_breeder_pt,
					"/",
					0
				});
			}
			string text = string.Empty;
			if (breeder > PlayerManager.characterInfo.pet_breeder_pt)
			{
				text = "[ff0000]";
			}
			else
			{
				text = "[00ff00]";
				this.Effect.gameObject.SetActive(true);
			}
			this.needpet_breeder_pt.text = string.Concat(new object[]
			{
				text,
				PlayerManager.characterInfo.pet_breeder_pt,
				"/",
				breeder
			});
		}
	}

	public void UpPetBreederLevel()
	{
		// A visible claim button means an unclaimed reward for the current grade, so leveling up
		// waits until it is claimed.
		if (this.ReceiveBtn.activeSelf)
		{
			UIToolTipManager.Instance.ShowPopTipMessage("먼저 신수보석을 수령하세요", PopTipMsgType.SYSMSG_TYPE_MIDMSG, 0, false);
			return;
		}
		c2s_ply_msg c2s_ply_msg = new c2s_ply_msg();
		c2s_ply_msg.tp = 31;
		c2s_ply_msg.subtp = 1u;
		NetworkManager.ClientHandle.Send(c2s_ply_msg);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	public void GetPet()
	{
		c2s_ply_msg c2s_ply_msg = new c2s_ply_msg();
		c2s_ply_msg.tp = 31;
		c2s_ply_msg.subtp = 2u;
		// Claims the reward tied to the first level of the current grade, the same level
		// ShowPetAwd matches.
		c2s_ply_msg.level = this.getPetLevel();
		NetworkManager.ClientHandle.Send(c2s_ply_msg);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	private uint getPetLevel()
	{
		// Five breeder levels per grade: grade 1 gives level 1 and grade 3 gives level 11.
		return (uint)((this._grade - 1) * 5 + 1);
	}

	public void ClosePanel()
	{
		this.ShowPad(false);
	}

	public void OnclickModelRight()
	{
		this.Modelpos.gameObject.SetActive(false);
		this.Modelpos2.gameObject.SetActive(true);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	public void OnclickModelleft()
	{
		this.Modelpos.gameObject.SetActive(true);
		this.Modelpos2.gameObject.SetActive(false);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	/// <summary>
	/// Uses the same next-grade check as SetPetInfo. Returns true only when a next grade exists and
	/// the player meets both the level and breeder-point requirements in the lvl + 1 server config.
	/// </summary>
	public override bool CheckRedPoint()
	{
		int pet_breeder_lvl = (int)PlayerManager.characterInfo.pet_breeder_lvl;
		uint num2;
		Variant petBreederConf = LoadConfigManager.clientGeneralConfig.GetPetBreederConf((uint)pet_breeder_lvl);
		Variant pet_breeder = LoadConfigManager.svrGeneralConfig.GetPet_breeder(pet_breeder_lvl + 1);
		if (petBreederConf != null && pet_breeder_lvl != 0)
		{
			num2 = petBreederConf["grade"]._uint;
		}
		else
		{
			num2 = 0u;
		}
		Variant petBreederConfBygrade = LoadConfigManager.clientGeneralConfig.GetPetBreederConfBygrade(num2 + 1u);
		if (petBreederConfBygrade != null)
		{
			RoleInfo characterInfo = PlayerManager.characterInfo;
			return pet_breeder["attchk"] != null && pet_breeder["attchk"][0]["name"]._str == "level" && pet_breeder.ContainsKey("pet_breeder_pt") && characterInfo.level >= pet_breeder["attchk"][0]["min"]._int && characterInfo.pet_breeder_pt >= pet_breeder["pet_breeder_pt"]._int;
		}
		return false;
	}

	public void BuyItem()
	{
		// needCallBack is set before opening the shop pad on its tab 4.
		PadBase.needCallBack = true;
		GUIManager.PadShop.ShowPad(true, 4);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	public void Goto()
	{
		PadBase.needCallBack = true;
		// Opens the treasure pad with open and sub type 2.
		GUIManager.GetTreasure.OpenType = 2;
		GUIManager.GetTreasure.SmallType = 2;
		GUIManager.GetTreasure.ShowPad(true);
		GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
	}

	public void OnClickHelp()
	{
		UIToolTipManager.Instance.ShowHelpTip(SystemManager.database.GetLanguagePark("xswenhao", "1"), string.Empty);
	}

	private void OnDragObject(GameObject go, Vector2 deltaPos)
	{
        // The rotation component is added to the holder's first child on the first drag that finds
        // one, then reused.
        if (this.Modelrotation == null && this.Modelpos.transform.childCount > 0)
		{
            this.Modelrotation = this.Modelpos.transform.GetChild(0).gameObject.AddComponent<UIDragRotation>();
		}
        if (this.Modelrotation != null)
		{
            this.Modelrotation.OnDragObject(deltaPos);
		}
	}

	private void OnDragObject2(GameObject go, Vector2 deltaPos)
	{
        if (this.Mode2rotation == null && this.Modelpos2.transform.childCount > 0)
		{
            this.Mode2rotation = this.Modelpos2.transform.GetChild(0).gameObject.AddComponent<UIDragRotation>();
		}
        if (this.Mode2rotation != null)
		{
            this.Mode2rotation.OnDragObject(deltaPos);
		}
	}
}

public class petValue
{
	public uint id;

	public uint tpid;

	public uint mktp;

	public uint daycanbuy;
}
