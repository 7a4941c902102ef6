/*
 * Runs a power-gain popup: ShowPower fades the background in, shows the starting value and a "+"
 * gain string, then starts NumberAnimating, which counts the label up to the goal, holds, fades
 * out and hides the object. The two methods share currentNum, goalNum and isRunning, so a new call
 * while the count runs is picked up from the updated fields. ClosePowerEff stops and hides it at
 * any point. When the main GUI panel is not shown, nothing animates and the popup is hidden.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class ShowPowerAndAdd : MonoBehaviour
{
    public GameObject Bg;
    public UILabel PowerLabel;
    public UILabel PowerAddLabel;
    private int currentNum;
    private int goalNum;
    private bool isRunning = false;
    public void ShowPower(int CurrentNum, int AddNum)
    {
        gameObject.SetActive(true);
        TweenAlpha.Begin(Bg, 0.1f, 1);
        currentNum = CurrentNum;
        // goalNum is the value the count ends on, e.g. 100 plus 45 gives 145.
        goalNum = AddNum+currentNum;
        PowerLabel.text = CurrentNum.ToString();
        PowerAddLabel.text = "+" ;
        string add = AddNum.ToString();
        // Each digit of the gain gets a "g" in front, so a gain of 35 reads "+g3g5".
        for (int i = 0; i < add.Length; i++)
        {
            string number = "g"+ add[i];
            PowerAddLabel.text = PowerAddLabel.text + number;
        }
        // A count already running while the main panel is shown is stopped so it restarts from the
        // new values. If the main panel is hidden, neither branch fires and any running count
        // keeps going on the updated fields with its old step.
        if (isRunning && GUIManager.MainGUIPanel.IsShow())
        {
            StopCoroutine("NumberAnimating");
            isRunning = false;
        }
        if (!isRunning)
        {
            if (GUIManager.MainGUIPanel.IsShow())
            {
                StartCoroutine("NumberAnimating");
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    IEnumerator NumberAnimating()
    {
        isRunning = true;
        yield return null;
        yield return null;
        yield return null;
        // The step makes the count take at most 20 ticks: a gain of 45 gives ceil(2.25) = 3, so 15
        // ticks of three frames each.
        int addNum = Mathf.CeilToInt((goalNum - currentNum) / (20f));
        while (currentNum < goalNum)
        {
            currentNum = currentNum + addNum;
            // The last step is clamped so the label never passes goalNum.
            currentNum = currentNum <= goalNum ? currentNum : goalNum;
            PowerLabel.text = currentNum.ToString();
            yield return null;
            yield return null;
            yield return null;
        }
        PowerLabel.text = currentNum.ToString();
        yield return new WaitForSeconds(1f);
        TweenAlpha.Begin(Bg, 0.8f, 0);
        yield return new WaitForSeconds(0.8f);
        gameObject.SetActive(false);
        isRunning = false;
    }
    public void ClosePowerEff()
    {
        if (gameObject.activeSelf)
        {
            if (GUIManager.MainGUIPanel.IsShow())
            {
                // Deactivating the object below also halts its coroutines in Unity, so the popup
                // always ends hidden with isRunning cleared.
                StopCoroutine("NumberAnimating");
            }
        }
        isRunning = false;
        gameObject.SetActive(false);
    }
}
