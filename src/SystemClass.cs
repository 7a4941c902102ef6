/*
 * Persistent singleton component that holds global settings: level names, a Lua version number,
 * debug flags and the game database object. Static properties read these from the one registered
 * instance. Awake registers the first instance and destroys later duplicates; OnDestroy clears the
 * static state only for the registered instance. It also bundles static helpers for turning second
 * counts into display strings, a substring search over a list, a running serial number and a few
 * UI hooks that call into Lua.
 */
using System;
using System.Collections;
using UnityEngine;
using Mogo.Util;
using ProtoBuf;
using LitJson;
using System.Xml.Serialization;

public class SystemClass : MonoBehaviour
{
    /// <summary>
    /// Reset to false in Start.
    /// </summary>
    public static bool isNeedCall;

    [SerializeField]
    string m_charCreateLevel;
    [SerializeField]
    string m_charChoseLevel;
    [SerializeField]
    string m_mapLevel;
    [SerializeField]
    string m_siginLevel;
    [DoNotToLua]
    [SerializeField]
    public int m_version = 1;

    static SystemClass s_instance;

    [DoNotToLua]
    public DataBase m_database;
    public bool disableDynamicLoadAtlas = true;
    public bool diableTutorial = true;
    public bool loadLuaScriptFromStreamingAsset = true;
    public bool loadAssetBundleFromStreamingAsset = false;
    public bool disableCsvImporter;
    public bool loadDataBaseFromStreamingAsset;
    public bool EnableDataReport = true;
    public bool openRemoteLog = false;
    public bool ShowMainPlayerPos = false;
    [UnityEngine.HideInInspector]
    public bool inCity = true;

    //----------------- ping --------------
    public static bool enablePing;
    public static float pingDelta;


    /// <summary>
    /// 创建角色关卡
    /// </summary>
    public static string charCreateLevel
    {
        // These static accessors dereference Instance directly, so they throw a
        // NullReferenceException while no instance is registered.
        get { return Instance.m_charCreateLevel; }
    }

    /// <summary>
    /// 选择角色关卡
    /// </summary>
    public static string charChoseLevel
    {
        get { return Instance.m_charChoseLevel; }
    }

    /// <summary>
    /// 战斗关卡名称
    /// </summary>
    public static string mapLevel
    {
        get { return Instance.m_mapLevel; }
    }

    public static string siginLevel
    {
        get { return Instance.m_siginLevel; }
    }

    public Mogo.Util.LogLevel currLogLevel = Mogo.Util.LogLevel.INFO;

    public void setDatabaseStatus()
    {
        if (database != null)
        {
            // Copies the two inspector flags onto the database; with no instance or database it
            // only logs an error.
            database.disableCsvImporter = disableCsvImporter;
            database.loadDataBaseFromStreamingAsset = loadDataBaseFromStreamingAsset;
        }
        else
        {
            Debug.LogError("database is null");
        }
    }

    void Awake()
    {
        if (s_instance != null)
        {
            Debug.LogError("Destroy " + this);
            Destroy(this.gameObject);
            return;
        }

        // A database prefab assigned in the inspector is replaced by a copy parented to this
        // object, so it persists along with it.
        if (m_database != null)
        {
            Debug.LogWarning("Use Local DataBase Prefab");
            m_database = GameObject.Instantiate(m_database) as DataBase;
            m_database.transform.parent = transform;
        }

        s_instance = this;
        DontDestroyOnLoad(this);

        LoggerHelper.Info("Begin SystemClass:ListenMessage");
        // Keeps the application running while it is in the background.
        Application.runInBackground = true;
        LoggerHelper.Info("End SystemClass:ListenMessage");
    }

     void Start()
    {
        // ReferenceEquals bypasses Unity's overloaded null check, so only a truly unset reference
        // triggers the lookup of the _System object.
        if (object.ReferenceEquals(s_instance, null))
        {
            GameObject go = GameObject.Find("_System");
            if (go)
            {
                s_instance = go.GetComponent<SystemClass>();
            }
        }
        isNeedCall = false;
    }

     void OnDestroy()
     {
         Debug.Log("systemclass destroy");
        // Only the registered instance clears the shared state, so destroying a duplicate leaves
        // it intact.
        if (s_instance != this)
         {
             return;
         }

         database = null;
         s_instance = null;
        LuaHelper.RemoveAllCachedListenMessage();
     }

     public static SystemClass Instance
    {
        get { return s_instance; }
    }

    /// <summary>
    /// 当前LUA版本
    /// </summary>
    public static int version
    {
        get { return Instance.m_version; }
    }

    public static void SendMsg(object msg) { }

    public static void DebugLog()
    {
        LoggerHelper.Debug("LoggerHelper");
        Debug.Log("debuglog");
    }

    public static DataBase database
    {
        get
        {
            SystemClass ins = Instance;
            // Same raw reference test as Start, so a destroyed but still registered instance is
            // still read.
            if (!object.ReferenceEquals(ins, null))
            {
                return ins.m_database;
            }
            return null;
        }

        set
        {
            SystemClass ins = Instance;
            if (!object.ReferenceEquals(ins, null))
            {
                // Any assigned value is ignored; the setter only clears the field, which is how
                // OnDestroy drops the database.
                ins.m_database = null;
            }
        }
    }

    public void SetDatabase(DataBase db)
    {
        if (db == null)
        {
            return;
        }
        // The current database is destroyed only if its name contains _copy; any other is just
        // dropped from the field. Example: replacing DataBase_copy destroys it, while replacing
        // DataBase(Clone) leaves it alive.
        if (m_database != null && m_database.name.IndexOf("_copy") >= 0)
        {
            Destroy(m_database.gameObject);
        }

        m_database = db;
    }

    public bool HasDatabaseCopy()
    {
        return m_database != null && m_database.name.IndexOf("_copy") >= 0;
    }

    public ArrayList FuzzySearch(ArrayList list, string reference)
    {
        // Returns the words that contain reference as a substring, in list order. It returns null
        // when reference is empty, the list is empty or nothing matches. The list must not be
        // null, and every item must be a string.
        if (!String.IsNullOrEmpty(reference) && reference != string.Empty && list.Count > 0)
        {
            ArrayList searchList = new ArrayList();
            int length = reference.Length;
            char firstChar = reference[0];
            foreach (string word in list)
            {
                string temp = word;
                bool flag = true;
                while (flag)
                {
                    // Tries each occurrence of the first character in turn, cutting the text just
                    // after it on a miss. Example: for "ab" in "aab", position 0 gives "aa", the
                    // text becomes "ab" and the next try matches.
                    int pos = temp.IndexOf(firstChar);
                    if (pos != -1 && pos + length <= temp.Length)
                    {
                        string str = temp.Substring(pos, length);
                        if (reference == str)
                        {
                            searchList.Add(word);
                            flag = false;
                        }
                        else
                        {
                            if (pos < temp.Length - 1)
                            {
                                temp = temp.Substring(pos + 1);
                            }
                            else
                            {
                                flag = false;
                            }
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
            }
            if (searchList.Count > 0)
            {
                return searchList;
            }
        }
        return null;
    }

    public static int GeneResSN()
    {
        // Returns the current value, then increments, so successive calls give 1, 2, 3 from the
        // start value.
        return ResSN++;
    }

    public static string username = string.Empty;

    public static int ResSN = 1;

    /// <summary>
    /// 将时间转为string类型
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string getTimestring(uint time)
    {
        if (time > 0)
        {
            // Converts the Unix epoch to local time first, then adds the seconds; zero gives an
            // empty string. Example: in UTC+8, 86400 gives "01/02  08:00".
            DateTime date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            date = date.AddSeconds(time);
            return date.ToString("MM/dd  HH:mm");
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// 将剩余时间计算
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string getSurplusTimestring(uint time)
    {
        if (time >= 0)
        {
            // Splits total seconds into days, hours, minutes and seconds. Example: 90061 gives 1
            // day, 1 hour, 1 minute and 1 second.
            uint second = time % 60;
            uint tempmin = (time - second) / 60;
            uint min = tempmin % 60;
            uint temphour = (tempmin - min) / 60;
            uint hour = temphour % 24;
            uint day = (temphour - hour) / 24;

            // The day part is left out when zero; the other three parts are always appended, since
            // unsigned values are never below zero.
            return (day <= 0 ? string.Empty : day.ToString() + "일") + (hour < 0 ? string.Empty : hour.ToString() + "시작") + (min < 0 ? string.Empty : min.ToString() + "분") + (second < 0 ? string.Empty : second.ToString() + "초");
        }
        else
        {
            return string.Empty;
        }
    }


    public static string getSurplusTimestring2(uint time)
    {
        if (time >= 0)
        {
            uint second = time % 60;
            uint tempmin = (time - second) / 60;
            uint min = tempmin % 60;
            uint temphour = (tempmin - min) / 60;
            uint hour = temphour % 24;
            uint day = (temphour - hour) / 24;

            // Zero parts print as 00, while non-zero parts are not padded: 3605 gives "00:1:00:5".
            return (day <= 0 ? "00:" : day.ToString() + ":") + (hour <= 0 ? "00:" : hour.ToString() + ":") + (min <= 0 ? "00:" : min.ToString() + ":") + (second <= 0 ? "00" : second.ToString());
        }
        else
        {
            return string.Empty;
        }
    }

    public static string getSurplusTimestring3(uint time)
    {
        if (time >= 0)
        {
            uint second = time % 60;
            uint tempmin = (time - second) / 60;
            uint min = tempmin % 60;
            uint temphour = (tempmin - min) / 60;
            uint hour = temphour % 24;

            // Hours wrap at 24 and whole days are dropped, so 90061 gives "1:1:1".
            return (hour <= 0 ? "00:" : hour.ToString() + ":") + (min <= 0 ? "00:" : min.ToString() + ":") + (second <= 0 ? "00" : second.ToString());
        }
        else
        {
            return string.Empty;
        }
    }

    /// 把总秒数转换成 时:分:秒 格式显示
    public static string FormatTotalSecondsToHours(uint totalSeconds)
    {
        uint _hor;
        uint _min;
        uint _sec = 0;

        // Hours do not wrap at 24, and every part is padded to at least two digits: 90061 gives
        // "25:01:01".
        _hor = (totalSeconds) / (3600);

        _min = (totalSeconds - _hor * 3600) / (60);

        _sec = totalSeconds - _hor * 3600 - _min * 60;



        return _hor.ToString("d2") + ":" + _min.ToString("d2") + ":" + _sec.ToString("d2");
    }

    /// <summary>
    /// tran的本地坐标
    /// </summary>
    public static Vector3 GetTrsPos(Transform trs)
    {
        // A null transform gives the origin.
        if (trs != null)
        {
            return trs.localPosition;
        }
        return Vector3.zero;
    }

    public void StartChangeRole(bool isChangeAccount)
    {
        // Started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("ChangeRole", isChangeAccount);
    }

    public void SetCenterOnChildDelegate(GameObject Obj)
    {
        UICenterOnChild temp = Obj.GetComponent<UICenterOnChild>();
        if (temp != null)
        {
            // Assignment replaces any onFinished handler already set on the component.
            temp.onFinished = delegate()
            {
                LuaBindingManager.CallLuaFunction("Pad_Spirit.DelegateFunction");
            };
        }
    }

    public void ShopRemoveBillNo(string BillNo)
    {
    }

    public void ShopToSDKPurchase(int price, string billNo, string title)
    {
    }
}
