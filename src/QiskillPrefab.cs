/*
 * Fills one row of a skill tree: a header sprite chosen by the row index and up to three skill
 * slots. One skill goes in the middle slot, two skills fill the first two slots, and any other
 * count fills all three. A null list leaves the row unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class QiskillPrefab : MonoBehaviour
{
    public UISprite CarrLevelName;

    public skillprefab template1;

    public skillprefab template2;

    public skillprefab template3;

    public void SetData(List<skillsInfo> sk, int index)
    {
        if (sk != null)
        {
            this._setCarrLVLname(index);
            if (sk.Count == 1)
            {
                this.template2.SetData(sk[0]);
                this.template2.gameObject.SetActive(true);
                this.template1.gameObject.SetActive(false);
                this.template3.gameObject.SetActive(false);
            }
            else if (sk.Count == 2)
            {
                this.template1.SetData(sk[0]);
                this.template2.SetData(sk[1]);
                this.template1.gameObject.SetActive(true);
                this.template2.gameObject.SetActive(true);
                this.template3.gameObject.SetActive(false);
            }
            else
            {
                this.template1.SetData(sk[0]);
                this.template2.SetData(sk[1]);
                this.template3.SetData(sk[2]);
                this.template1.gameObject.SetActive(true);
                this.template2.gameObject.SetActive(true);
                this.template3.gameObject.SetActive(true);
            }
        }
        
    }

    private void _setCarrLVLname(int index)
    {
        string txt = string.Empty;
        // The language table maps "transfar_" plus the index to a sprite name, not to display
        // text.
        txt = SystemManager.database.GetLanguagePark("transfer", "transfar_" + index);
        this.CarrLevelName.spriteName = txt;
    }
}
