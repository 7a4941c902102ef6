/*
 * Shows queued item notices one at a time in a popup. Callers fill Sisterdata and call
 * SetShowData, which runs ShowList as a coroutine on UIToolTipManager.Instance or hides the popup
 * when the queue is empty. ShowList dequeues one entry, fills the name with its quality color, the
 * optional power value and the batch amount, then starts a repeating countdown. Pressing the
 * button, or letting the countdown run out, applies the entry through OnClickBtn. Closing the
 * popup then calls SetShowData again, which moves on to the next entry.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class UIToolRightBottonTip : MonoBehaviour {
    public UILabel Name;
	public GameObject Evaluate;
	public UILabel PowerValue;
    public GuiBagItem GUI_Bagitem;
    public UILabel Timer;
    public UILabel BtnName;
    public GameObject chouseNum;
    public UIInput Num;

    /// <summary>
    /// The entry currently displayed. OnClickBtn applies this one.
    /// </summary>
    private SisterNoticeData _SisterNoticeData;

    public List<SisterNoticeData> Sisterdata = new List<SisterNoticeData>();

    /// <summary>
    /// Range of the batch amount: curNum stays between 0 and curMaxNum.
    /// </summary>
    private int curMaxNum;
    private int curNum;
    private string _type;
    private int _endtime;
    private int _starttime;
    private object _timerHandle;
    /// <summary>
    /// Lets ShowList display a single entry per pass. It is set back to true on close, on a button
    /// press or when a null entry is skipped.
    /// </summary>
    bool lastReturnTrue = true;
    public void SetShowData()
    {
        if (Sisterdata.Count > 0)
        {
            UIToolTipManager.Instance.StartCoroutine(ShowList());
        }
        else
        {
            gameObject.SetActive(false);
            GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        }
    }
    /// <summary>
    /// Seconds left on the countdown label. It is reset to 7 for each entry.
    /// </summary>
    int atime = 7;
    IEnumerator ShowList()
    {
        // Waits one frame before reading the queue.
        yield return null;

        while (lastReturnTrue )
        {
            lastReturnTrue = false;
          
            // The head entry is removed before it is checked. A null entry is dropped and the next
            // one is requested through SetShowData.
            SisterNoticeData _data = Sisterdata[0];
            _SisterNoticeData = _data;
            Sisterdata.RemoveAt(0);

            if (_data != null)
            {
	            // Evaluate is hidden for every entry, and only the better-equipment notice turns
	            // it back on.
	            Evaluate.SetActive(false);

                string str = SystemManager.database.GetLanguagePark("itemname", _data.data.data.tpid.ToString());
				// The item's qual setting chooses the color prefix that goes in front of the
				// localized name.
				Cross.Variant itemconf = LoadConfigManager.svrItemConfig.get_item_conf(_data.data.data.tpid)["conf"];
				_setItemName(UIUtility.GetItemColorbyQual(itemconf["qual"]._int,false)+str);

                _type = _data.type;
	            if (_data.desc == "msg_betterequip")
	            {
		            Evaluate.SetActive(true);
		            PowerValue.text = UIUtility.GetCombpt(_data.data.data).ToString();
	            }
                if (_data.type == "batchuse")
                {
                    // Batch use starts at the full stack. For example, a cnt of 5 sets both the
                    // amount and the maximum to 5.
                    curMaxNum = (int)_data.data.data.cnt;
                    curNum = (int)_data.data.data.cnt;
                    Num.value = curNum.ToString();
                }

                _setguibagitem((int)_data.data.data.tpid);
                _setBntlabel(_data.label);
                _setdesc(_data.desc);

                atime = 7;
                Timer.text = atime.ToString() + "s";
                // leftTime runs on each tick. Starting from 7, the label reaches 0s after seven
                // ticks, and the eighth tick stops the timer and calls OnClickBtn automatically.
                SetTimeer(leftTime);
                gameObject.SetActive(true);

                GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);

            }
            else
            {
                lastReturnTrue = true;
                SetShowData();
                yield break;
            }
        }

    }
   
    private void _setBntlabel(string txt) {
        if (BtnName != null)
        {
			BtnName.text = SystemManager.database.GetLanguagePark ("beginner_guide_sister", txt);
        }
    }

    private void _setdesc(string txt) {
    }

    private void _setguibagitem(int id) {
        if (GUI_Bagitem != null) {
            GUI_Bagitem.SetValue(id);
        }
    }

    private void _setItemName(string txt) {
        if (Name != null) {
            Name.text = txt;
        }
    }

    public void OnClickPlus() {
        if (curNum < curMaxNum ) {
            curNum++;
        }
        Num.value = curNum.ToString();
    }

    public void OnClickMinus() {
        // The amount can be lowered to 0, so a batch use may be sent with a count of 0.
        if (curNum > 0) {
            curNum--;
        }
        Num.value = curNum.ToString();
    }

    public void OnClickBtn()
    {
        if (_type == "batchuse")
        {
             // A typed value larger than the stack is reduced to the stack size. Non-numeric text
             // keeps the current amount.
             int typed;
             if (!int.TryParse(Num.value, out typed)) typed = curNum;
             if (typed <= curMaxNum)
            {
                 curNum = typed;
            }
            else
            {
				 curNum = curMaxNum;
			 }
            // Types other than batchuse and item apply nothing; they only close the popup.
            PlayerManager.bagPacks.SetBatchData(_SisterNoticeData.data, curNum);
        }
        else if (_type == "item")
        {
            PlayerManager.bagPacks.user_Item(_SisterNoticeData.data);
        }

        CLoseThis();
        lastReturnTrue = true;
        SetShowData();
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
    }


    public void CLoseThis()
    {
        gameObject.SetActive(false);
        // Stops the countdown so it cannot call OnClickBtn after the popup has closed.
        APP.Instance.timer.clearTimer(_timerHandle);
        GameManager.audioManager.PlayPeristSoundWithName("jm_ty_1", "jm_ty_1", false, true);
        lastReturnTrue = true;
        SetShowData();
    }



	private void leftTime()
	{

		if (atime > 0)
		{
			atime--;
			Timer.text = atime.ToString() + "s";
		}
		else
		{		 
			APP.Instance.timer.clearTimer(_timerHandle);
            OnClickBtn();
				}

	
	}

	private void SetTimeer(System.Action fun)
	{
		// The handle is kept so CLoseThis and leftTime can stop the loop.
		_timerHandle = APP.Instance.timer.doLoop(1000,fun);
	}

    public void Update() {
    }
}
