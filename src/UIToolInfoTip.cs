using UnityEngine;

/// <summary>
/// 简介提示
/// </summary>
public class UIToolInfoTip : MonoBehaviour
{
    public UILabel labTitle;
    public UILabel labExplane;

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="title"></param>
    /// <param name="info"></param>
    public void Show(string title, string info)
    {
        // Both texts are set before the box is shown, so it never appears with the previous title.
        this.labTitle.text = title;
        this.labExplane.text = info;
        this.gameObject.SetActive(true);
    }


    /// <summary>
    /// 显示隐藏
    /// </summary>
    /// <param name="isShow"></param>
    public void Show(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }
}
