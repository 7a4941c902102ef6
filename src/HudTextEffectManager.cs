/*
 * Pools overhead text objects under this component, gives one to each tracked id, and spawns
 * floating text (numbers, labels and bitmap word tags) above them. Awake sets the static Instance
 * and pre-fills the pool. AddParticipant takes an object from the pool and maps the id to its
 * HeadTextDisplay; RemoveParticipant hands it back to the pool, either at once or after a timer.
 * AddHeadTextByTargetID picks a usage, a text and a curve from the number type and shows them
 * through AddHudtext. When the local player gets the same bitmap word again within 0.1s, the later
 * entries wait in majorCharacterHeadword until Update shows them once their time has passed.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Mogo.Util;
/// <summary>
/// One pending floating text on the queued path: ShowTime is a Time.time value after which Update
/// may show it, and IsShowed marks whether it has been shown.
/// </summary>
public class HudTextInfo
{
    public uint targetId;
    public bool IsShowed = false;
    public float ShowTime = 0;
    public string HeadTextStr;
    public HeadWordsUsage usage;
    public float delay;
    public float hudtextstaytime = 1f;
    public int curveflag;
}
// 飞行文本管理类
public class HeadTextEffectManager : MonoBehaviour {
    public const int initialhudtextGonum = 60;//初始化缓存的飞行字个数
    /// <summary>
    /// A returned object is destroyed instead of pooled only when the pool already holds more than
    /// this count, so the pool can reach 101.
    /// </summary>
    public const int maxHudTextCacheNum = 100;//队列中存储的飞行字个数
    public GameObject HudTextPrefab;
	/// <summary>
	/// Pool of inactive objects; it is built only when HudTextPrefab is set.
	/// </summary>
	public List<GameObject> hudTextGos;
    public ComboHudText comboHud;//连击得hud
    private static HeadTextEffectManager _instance;
    /// <summary>
    /// Maps a tracked id to the display assigned to it by AddParticipant.
    /// </summary>
    private Dictionary<uint, HeadTextDisplay> _hudTextDic = new Dictionary<uint, HeadTextDisplay>();//存储头顶飞行文本报错容器
	private string HeadTextStr;	
	/// <summary>
	/// Keyed by text string. Index 0 is the timing anchor of the latest shown burst, and later
	/// entries are queued ones waiting for their ShowTime.
	/// </summary>
	private Dictionary<string, List<HudTextInfo>> majorCharacterHeadword = new Dictionary<string, List<HudTextInfo>>();//存储头顶飞行文本报错容器

    public Dictionary<uint, HeadTextDisplay> HudTextDic
    {
        get
        {
            return _hudTextDic;
        }
    }

    void Awake()
    {
        // The singleton is set before the pool is built, so static lookups work as soon as Awake
        // has run.
        _instance = this;
        InitialHudtext();
    }

    private void InitialHudtext()
    {
        if (HudTextPrefab == null)
        {
            Debug.LogError("hudtextprtefab =  null initial hudtexts failed");
            return;
        }

        hudTextGos = new List<GameObject>();
        for (int i = 0; i < initialhudtextGonum; i++)
        {
            // AddChild instantiates the prefab under this object; each copy is parked at y 1000,
            // named by its index and deactivated.
            GameObject go = NGUITools.AddChild(gameObject, HudTextPrefab);
            go.transform.position = new Vector3(0, 1000, 0);
            go.name = i.ToString();
            go.SetActive(false);
            hudTextGos.Add(go);
        }
    }

    /// <summary>
    /// Takes the first pooled object. When the pool is empty it instantiates a new parked one,
    /// which keeps the prefab's own active state; callers activate it themselves.
    /// </summary>
    private GameObject FindEmptyHudtext()
    {
        GameObject tempGo;
        if (hudTextGos.Count > 0)
        {
            tempGo = hudTextGos[0];
            hudTextGos.RemoveAt(0);
        }
        else
        {
            tempGo = NGUITools.AddChild(this.gameObject, HudTextPrefab);
            tempGo.transform.position = new Vector3(0, 1000, 0);
        }
        return tempGo;
    }

    private void DestroyHudText(GameObject hudtext, float delaytime = 0)
    {
        if (delaytime > 0)
        {
            // The delay is scaled by 1000 and truncated to uint for the timer, e.g. 1.5 becomes
            // 1500.
            FrameTimerHeap.AddTimer((uint)(delaytime * 1000), 0, () => { hudbacktoCahe(hudtext); });
        }
        else
        {
            hudbacktoCahe(hudtext);
        }
    }

    private void hudbacktoCahe(GameObject go)
    {
        if(go != null)
        {
            // Deactivated before it is pooled or destroyed, so a reused object always starts
            // hidden.
            go.SetActive(false);
            if(hudTextGos.Count > maxHudTextCacheNum)
            {
                Destroy(go);
            }
            else
            {
                hudTextGos.Add(go);
            }
        }
    }

    void OnDestroy()
    {
        // Only the map and the pool list are emptied; the pooled objects are children and go with
        // this object.
        _hudTextDic.Clear();
        hudTextGos.Clear();
        // Cleared so that Instance returns null once this manager is gone.
        _instance = null;
    }

    public void ShowCombo(int num)
    {
        comboHud.ShowAttackCombo(num);
    }

    public static HeadTextEffectManager Instance
    {
        get { return _instance; }
    }

    #region HeadText
    public void AddParticipant(uint playerid)
    {
        // The new object is taken before the lookup, so an id that already has a display gets a
        // fresh object while the old one goes back to the pool at once.
        GameObject temp = FindEmptyHudtext();
        if (temp == null)
        {
            Debug.LogError("AddParticipant hudtext = null error");
            return;
        }

        HeadTextDisplay headtextdisplay;
        if (_hudTextDic.TryGetValue(playerid, out headtextdisplay))
        {
            DestroyHudText(headtextdisplay.gameObject);
            HeadTextDisplay hd = temp.GetComponent<HeadTextDisplay>();
            // The sprite starts hidden on both paths; the object is activated only after the map
            // has been updated.
            hd.ShowHideSprite(false);
            _hudTextDic[playerid] = hd;
        }
        else
        {
            HeadTextDisplay hd = temp.GetComponent<HeadTextDisplay>();
            hd.ShowHideSprite(false);
            _hudTextDic.Add(playerid, hd);
        }

        temp.SetActive(true);
    }

    public void RemoveParticipant(uint playerid, float delayMinute = 0)
    {
        if (_hudTextDic.ContainsKey(playerid))
        {
            if (_hudTextDic[playerid] != null)
            {
                // Hides the sprite and stops UIFollowTarget so the object no longer tracks its
                // target while it waits for the delayed return.
                _hudTextDic[playerid].ShowHideSprite(false);
                if (_hudTextDic[playerid].GetComponent<UIFollowTarget>() != null)
                {
                    _hudTextDic[playerid].GetComponent<UIFollowTarget>().enabled = false;
                }
                DestroyHudText(_hudTextDic[playerid].gameObject, delayMinute);
            }
            // The entry is removed at once even if the display was null or its return is delayed,
            // so later calls for this id do nothing.
            _hudTextDic.Remove(playerid);
        }
    }

    public void UpdateHpShow(uint playerid, int hp, int maxhp)
    {
        HeadTextDisplay headtextdisplay;
        if (_hudTextDic.TryGetValue(playerid, out headtextdisplay))
        {
            headtextdisplay.UpdateHp(hp, maxhp);
        }
    }

    public void SetHpShowState(uint playerid, bool flag)
    {
        HeadTextDisplay headtextdisplay;
        if (_hudTextDic.TryGetValue(playerid, out headtextdisplay))
        {
            // Assigns only when the value differs.
            if (headtextdisplay.HpEnable != flag)
            {
                headtextdisplay.HpEnable = flag;
            }
        }
    }

    public bool GetHpShowState(uint playerid)
    {
        HeadTextDisplay headtextdisplay;
        if (_hudTextDic.TryGetValue(playerid, out headtextdisplay))
        {
            return headtextdisplay.HpEnable;
        }
        // Unknown ids report false, the same as a hidden bar.
        return false;
    }

    public static HeadTextDisplay GetHeadTextDisplayByPlayerId(uint playerid)
    {
        HeadTextDisplay headtextdisplay;
        // Goes through the static Instance, so a live manager is needed.
        if (HeadTextEffectManager.Instance._hudTextDic.TryGetValue(playerid, out headtextdisplay))
        {
            return headtextdisplay;
        }
        return null;
    }
    #endregion
    
	//转换了头顶数字
	private string TranslateHeadText(int type, int num)
	{
		// Only type 1 gives output: each decimal character is wrapped in a tag, e.g. 307 gives
		// "[m3][m0][m7]" and -5 gives "[m-][m5]". Any other type returns an empty string.
		string headText = string.Empty;
		
		for(int i=0, length = num.ToString().Length; i<length; i++)
		{
			if(type == 1)
			{
				headText = headText + "[m" + num.ToString()[i] + "]";
			}
		}
		
		return headText;
	}
	
    public void AddHeadTextByTargetID(uint target_id, ObjectType target_type, int numberHp, int numberMp, bool miss, HeadsDisplay.eNumType numType)
    {
        // Ids that were never added through AddParticipant are ignored.
        if (HudTextDic.ContainsKey(target_id))
        {
			// The stay time is 1 on every path.
			float hudtextstaytime = 1f;//飞行字停留时间
			int curveflag = 0;//飞行曲线设置默认为
			HeadWordsUsage enumType = HeadWordsUsage.Experience;//默认为经验值 其他都是公用
			// The shared field is reset on each call. Cases that leave it null end up showing just
			// the number, e.g. bindCoin with 50 gives "+50".
			HeadTextStr = null;//数值
            switch (numType)
            {
                case HeadsDisplay.eNumType.experience:       //经验
					enumType = HeadWordsUsage.Experience;
					HeadTextStr = "경험치";
					curveflag = 0;
					break;
                case HeadsDisplay.eNumType.bindCoin:         //金币
					enumType = HeadWordsUsage.Experience;
					curveflag = 0;
					break;
                case HeadsDisplay.eNumType.bindGoldCoin:
					enumType = HeadWordsUsage.Experience;
					curveflag = 0;
					break;
                case HeadsDisplay.eNumType.magic:            //经脉
					enumType = HeadWordsUsage.Experience;
					curveflag = 0;
					break;
                case HeadsDisplay.eNumType.normal:
					// A target type not listed here keeps the defaults: Experience usage and a
					// null label.
					switch (target_type)
					{
					case ObjectType.MajorCharacter:
						if (numberHp < 0)                           //掉血
						{
							enumType = HeadWordsUsage.PlayerDropBlood;
							curveflag = 0;
						}
						else                                       //生命值
						{
							enumType = HeadWordsUsage.Life;
							HeadTextStr = "생명";
							curveflag = 0;
						}
						break;
					case ObjectType.Monster:
					case ObjectType.Boss:
						if (numberHp < 0)                           //掉血
						{
							enumType = HeadWordsUsage.MosnterDropBlooad;
							curveflag = 0;
						}
						else                                       //生命值
						{
							enumType = HeadWordsUsage.Life;
							curveflag = 0;
						}
						break;
					} 
                    break;
				case HeadsDisplay.eNumType.absorb_blood:     //吸血回血
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_9]";
					// The integer Random.Range excludes its maximum, so bitmap words take a curve
					// from 1 to 6 while plain numbers use 0.
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.mianyi:           //免疫
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_18]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.shanbi:           //闪避
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_18]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.wugongmianyi:     //无功免疫
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_18]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.wudimianyi:       //无敌免疫
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_18]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.zhimingyiji:      //致命一击
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_11]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				// No text is set here. Bitmap words get no number appended, so this text stays
				// null and AddHudtext shows nothing.
				case HeadsDisplay.eNumType.lianji:           //连击
					enumType = HeadWordsUsage.BitMapWords;
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.wugongzhiming:    //无功致命
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_8]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.yihuajiemu:       //一滑解木
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_9]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.siliangqianjin:   //四两千斤
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_5]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.zhenwujueji:      //诊武绝击
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_10]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.anyingjuesha:     //暗影绝杀
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_1]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.baqihujia:        //霸气护甲
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_2]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.hushengangqi:     //虎声钢骑
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_3]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.wujianbucui:      //无坚不摧
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_6]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.wuzhongshengyou:  //舞中生有
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_7]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;				
				case HeadsDisplay.eNumType.zhuanshouweigong: //专守为攻
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_12]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.nuhaikuanglan:    //怒海狂澜
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_13]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;			
				case HeadsDisplay.eNumType.dunchunijing:     //盾纯霓净
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_15]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.pojiacihun:       //破甲刺魂
					enumType = HeadWordsUsage.BitMapWords;
					HeadTextStr = "[name_16]";
					curveflag = UnityEngine.Random.Range(1, 7);
					break;
				case HeadsDisplay.eNumType.shellReduceDamage:
					enumType = HeadWordsUsage.ShellReduceDamage;
					HeadTextStr = "데미지 감소";
					curveflag = 0;
					break;
				case HeadsDisplay.eNumType.Life:
					enumType = HeadWordsUsage.Life;
					HeadTextStr = "생명";
					curveflag = 0;
					break;
				default:
					enumType = HeadWordsUsage.Experience;
					break;
            }

			//播丢失
            if (miss)
            {
				enumType = HeadWordsUsage.BitMapWords;
				if(target_type == ObjectType.MajorCharacter)
				{
					HeadTextStr = "[mmiss]";
				}
				else
				{
					HeadTextStr = "[pmiss]";
				}
				curveflag = UnityEngine.Random.Range(1, 7);
            }
			else if(enumType != HeadWordsUsage.BitMapWords)
			{
				// Only positive values get a "+". Negative ones already carry "-", and zero shows
				// as "0", e.g. Life with 120 gives "생명+120" and PlayerDropBlood with -35 gives
				// "-35".
				if (numberHp > 0)
				{
					HeadTextStr = string.Format("{0}{1}", HeadTextStr, "+");
				}
				HeadTextStr = string.Format("{0}{1}", HeadTextStr, numberHp);
			}

			//如果是普通攻击位图内容 显示位图内容和共用经验内容
			if(enumType == HeadWordsUsage.BitMapWords)
			{
				// Throttling applies only to the local player's bitmap words, matched against
				// PlayController's GUID.
				if(HeadTextStr != null && PlayController.Instance != null && target_id == PlayController.Instance.GUID)
				{
					if(majorCharacterHeadword.ContainsKey(HeadTextStr))
					{
						//如果时间小于0.1s
						if(Time.time - majorCharacterHeadword[HeadTextStr][0].ShowTime < 0.1f)
						{
							int num = majorCharacterHeadword[HeadTextStr].Count;
							HudTextInfo tempHudTextInfo = new HudTextInfo();
							tempHudTextInfo.targetId = target_id;
							tempHudTextInfo.ShowTime = majorCharacterHeadword[HeadTextStr][num - 1].ShowTime + 0.4f;//等待批量显示
							tempHudTextInfo.HeadTextStr = HeadTextStr;
							tempHudTextInfo.usage = enumType;
							tempHudTextInfo.delay = 0;
							tempHudTextInfo.hudtextstaytime = hudtextstaytime;
							tempHudTextInfo.curveflag = curveflag;
							tempHudTextInfo.IsShowed = false; 
							majorCharacterHeadword[HeadTextStr].Add(tempHudTextInfo);
							return;
						}
						else//如果时间大于0.1s 则更新显示时间
						{
							// After the window the anchor moves to now and the text is shown
							// straight away below.
							majorCharacterHeadword[HeadTextStr][0].ShowTime = Time.time;
						}
					}
					else//第一次添加
					{
						// The first sighting stores only an anchor, marked as shown, holding the
						// time and id; the text itself is shown below.
						HudTextInfo tempHudTextInfo = new HudTextInfo();
						tempHudTextInfo.targetId = target_id;
						tempHudTextInfo.ShowTime = Time.time;
						tempHudTextInfo.IsShowed = true;
						majorCharacterHeadword[HeadTextStr] = new List<HudTextInfo>() { tempHudTextInfo };
					}
				}
			}
			
			// Reached by every path except the queued one.
			AddHudtext(target_id, enumType, HeadTextStr, 0, hudtextstaytime, curveflag);
        }
    }
	
	private void AddHudtext(uint target_id, HeadWordsUsage usage, string HeadTextStr, float delay, float hudtextstaytime, int curveflag)
	{
		// Needs the display, its target transform and its object, all non-null, before anything is
		// drawn.
		if (HudTextDic.ContainsKey(target_id) && HudTextDic[target_id] != null && HudTextDic[target_id].target != null && HudTextDic[target_id].gameObject != null)
		{
			// The cameras come from the layers of the target and of the display, so world and UI
			// cameras can differ.
			Camera targetCamera = NGUITools.FindCameraForLayer(HudTextDic[target_id].target.gameObject.layer);
			Camera hudTextCamera = NGUITools.FindCameraForLayer(HudTextDic[target_id].gameObject.layer);
			//设置起始位置时的法线
			Vector3 n1 = HudTextDic[target_id].target.right;
			Vector3 n2 = HudTextDic[target_id].target.up;
			Vector3 n3 = HudTextDic[target_id].target.forward;
			//如果实体绑定了上面的飞行文本，如果没绑定则不显示
			if (HudTextDic[target_id].hudText.gameObject.activeSelf && !string.IsNullOrEmpty(HeadTextStr))
			{
					HudTextDic[target_id].hudText.Add(usage, HeadTextStr, 0, hudtextstaytime, 
					                                  n1, n2, n3, targetCamera, hudTextCamera, HudTextDic[target_id].target.position, curveflag);
			}
		}
	}

	//批量显示字体方法
	void Update()
	{
		if(majorCharacterHeadword != null)
		{
			foreach(var item in majorCharacterHeadword)
			{
				if(item.Value != null)
				{
					for(var i=0; i<majorCharacterHeadword[item.Key].Count; i++)
					{
						HudTextInfo tempHudTextInfo = majorCharacterHeadword[item.Key][i];
						if(tempHudTextInfo.IsShowed == false && tempHudTextInfo.ShowTime < Time.time)
						{
							AddHudtext(tempHudTextInfo.targetId, tempHudTextInfo.usage, tempHudTextInfo.HeadTextStr, tempHudTextInfo.delay, tempHudTextInfo.hudtextstaytime, tempHudTextInfo.curveflag);
							tempHudTextInfo.IsShowed = true;
							// The shown entry is copied into slot 0 and its old slot is removed,
							// so it replaces the previous anchor and starts the next 0.1s window.
							majorCharacterHeadword[item.Key][0] = tempHudTextInfo;
							majorCharacterHeadword[item.Key].RemoveAt(i);
						}
					}
				}
			}
		}
	}

	//销毁报错所有的缓存列表
	void OnDistroy()
	{
		majorCharacterHeadword.Clear();
	}
}
