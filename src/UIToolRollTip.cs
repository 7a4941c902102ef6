/*
 * Scrolls one message leftward across a label a given number of times. Show replaces any pending
 * text with the message stripped of newlines. UpdateTime has to be called repeatedly; it activates
 * the object, moves the label by gap and, once the label has fully passed, clears it and calls
 * Show again until the count reaches 0. After that it hides the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIToolRollTip : MonoBehaviour {

    public UILabel labInfo;
    private List<string> strList = new List<string>();
    private Vector3 gap = new Vector3(2.5f, 0, 0);
    private int _times = 1;
    private string _msg;

    void Start()
    {
        labInfo.transform.localPosition = new Vector3(-0.1f, 0, 0);
    }

    public void Show(string msg, int times = 1)
    {
        strList.Clear();
        _times = times;
        // The unstripped text is kept so that each repeat can call Show with it again.
        _msg = msg;
        msg = msg.Replace(System.Environment.NewLine,"");
        if (!strList.Contains(msg))
        {
            strList.Add(msg);
        }
    }
    public void UpdateTime()
    {
        if (strList.Count > 0)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            if (labInfo.text != strList[0])
            {
                labInfo.text = strList[0];
            }
            // A label sitting exactly at x 0 never moves, which is why Start and the reset both
            // place it slightly to the left.
            if (labInfo.transform.localPosition.x !=0)
            {
                labInfo.transform.localPosition -= gap;
            }
            // With a label width of 300, the text is removed once x drops below -500, which takes
            // about 200 steps of 2.5.
            if (labInfo.transform.localPosition.x < -(labInfo.width + 200))
            {
                labInfo.transform.localPosition = Vector3.zero - gap;
                labInfo.text = string.Empty;
                strList.RemoveAt(0);
                _times--;
                if (_times > 0)
                {
                    Show(_msg,_times);
                }
            }
        }
        else
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
