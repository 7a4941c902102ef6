/*
 * Keeps a static instance and handles quitting. On every frame Escape is held, Update calls
 * SdkHelper.instence.IsThereAnExit. ShowExit opens a confirm box on toolbox whose OK quits the
 * application, and does nothing when toolbox is unassigned. ShowTips passes any two-button prompt
 * to ToolBoxTips.
 */
using UnityEngine;

public class exit_control : MonoBehaviour
{
	public UIToolBoxTip toolbox;
    public UIToolBoxTip ToolBoxTips;
    private static exit_control _instance;
    public static exit_control instance
    {
        get { return _instance; }
    }
    void Awake()
    {
        _instance = this;
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
			SdkHelper.instence.IsThereAnExit();
        }
    }
    public void ShowExit()
    {
        if (toolbox != null)
        {
            toolbox.Show("종료하시겠습니까?", "[ffb90f]이벤트[-] 와[ffb90f]일일보상[-] 을 잊지마세요，[ffb90f]《반반: VANVAN》[-]。", delegate()
            {
                Application.Quit();
            }, null);
        }
    }
    public void ShowTips(string title, string contents, string okButtonName, System.Action onClickOk, string cancelButtonCancel, System.Action onClickCancel)
    {
        ToolBoxTips.Show(title, contents, okButtonName, onClickOk, cancelButtonCancel, onClickCancel);
    }
}
