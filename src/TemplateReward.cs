/*
 * Shows one ranking-reward row. SetValue stores the reward Variant, and Updata writes the rank
 * label and fills the item slots from it.
 */
using UnityEngine;
using Cross;

public class TemplateReward :MonoBehaviour
{
    public UILabel lableLv;
    public GuiBagItem[] prop;
    private Variant  rnk_awd;

    public void SetValue(Variant data)
    {
        if (data == null)
        {
            return;
        }
        rnk_awd = data;

        Updata();
    }
    public void Updata()
    {
        SetLv();
        SetItem();

    }
    public void SetLv()
    {
        // Ranks are stored zero-based and shown one-based. Example: minrank 0 and maxrank 2
        // display as 1—3; equal values show a single rank.
        int min = (int)rnk_awd["minrank"]+1;
        int max = (int)rnk_awd["maxrank"]+1;
        if (min == max)
        {
            lableLv.text = min + "   위" ;
        }
        else
        {
            lableLv.text = min + "—" + max +" 위";
        }


        
    
    }
    public void SetItem()
    {

        // Every item needs its own slot, so prop must hold at least as many entries as itm.
        for (int i = 0; i < rnk_awd["itm"].Length ; i++)
        {

            prop[i].SetActive(true);
            prop[i].SetValue((int)rnk_awd["itm"][i]["id"]);
            prop[i].SetItemNum((int)rnk_awd["itm"][i]["cnt"],0);
        }
        // Slots past the item count are hidden from the end backwards. Example: 5 slots and 3
        // items hide slots 4 and 3 (zero-based).
        for (int i = 0; i < prop.Length - rnk_awd["itm"].Length; i++)
        {
            prop[prop.Length - 1 - i].SetActive(false);
        }
    }


}
