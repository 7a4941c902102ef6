/*
 * Fills one row of a level list from a Variant: a difficulty label, stone and sweet-point text, a
 * locked or unlocked description sprite, and a state marker. SetPass only shows the passed marker,
 * and any SetData call with non-null data hides it again. Null data leaves the row unchanged.
 */
using System;
using UnityEngine;
using Cross;
using Object = UnityEngine.Object;

public class temp_marry_level : MonoBehaviour
{

    public UILabel Level;
    public GameObject State;
    public GameObject lockl;
    public UISprite Curdesc;
    public UILabel Stone;
    public UILabel Sweetpt;
    public GameObject passed;

    public void SetPass()
    {
        passed.SetActive(true);
    }

    public void SetData(Variant data)
    {
        if (data != null)
        {
            passed.SetActive(false);
            Level.text = SystemManager.database.GetLanguagePark("newpanel", "toollevel" + data["diff"]._str);
            Stone.text = SystemManager.database.GetLanguagePark("newpanel", "marryStone") + ": " + data["stone"]._str;
            Sweetpt.text = SystemManager.database.GetLanguagePark("newpanel", "closeValue") + ": " + data["sweetpt"]._str;
            // A "show" value of 1 uses the "unlock" sprite and hides the lock icon; any other
            // value uses the "lock" sprite and shows it. MakePixelPerfect then resizes the sprite
            // to its new image.
            if (data["show"]._int == 1)
            {
                lockl.SetActive(false);
                Curdesc.spriteName = data["unlock"]._str;
            }
            else
            {
                Curdesc.spriteName = data["lock"]._str;
                lockl.SetActive(true);
            }
            Curdesc.MakePixelPerfect();

            // A "state" value of 1 hides the state marker; any other value shows it.
            if (data["state"]._int == 1)
            {
                State.gameObject.SetActive(false);
            }
            else
            {
                State.gameObject.SetActive(true);
            }
            // A "sucess" value of 1 overrides the steps above: it hides the description sprite and
            // the lock and shows the state marker whatever "state" held.
            if (data.ContainsKey("sucess") && data["sucess"]._int == 1)
            {
                Curdesc.gameObject.SetActive(false);
                State.gameObject.SetActive(true);
                lockl.SetActive(false);
            }

        }
    }
}
