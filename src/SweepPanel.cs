/*
 * Lists sweep rows: the first SetData call instantiates one row prefab per entry under the list
 * transform, and every call hands each entry to its row's SweepPrefab. SetUIinfo writes the free
 * and purchasable counts into localized templates, and Close hides the panel and may show the copy
 * map's model again.
 */
using UnityEngine;
using System.Collections.Generic;
using Cross;

public class SweepPanel : MonoBehaviour {
    public UILabel Freecnt;
    public UILabel BuyCnd;
    public Transform ChilidList;

    public GameObject sweepChild;
    bool _firstopen = true;
    List<SweepPrefab> Sweeps = new List<SweepPrefab>();

    public void SetData(List<Variant> data)
    {
        // Rows are built only once, so later calls must not pass more entries than the first call
        // did; passing fewer leaves the trailing rows showing their old data.
        if (_firstopen)
        {
            Sweeps = CreatPrefab(data.Count);
            _firstopen = false;
        }
        for (int i = 0; i < data.Count; i++)
        {
            Sweeps[i].SetData(data[i]);
        }
    }
    List<SweepPrefab> CreatPrefab(int number)
    {
        List<SweepPrefab> spfs = new List<SweepPrefab>();
        for (int i = 0; i < number; i++)
        {
            GameObject go = GameObject.Instantiate(sweepChild) as GameObject;
            go.transform.parent = ChilidList;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // The first child's sprite is shown on even rows (0, 2, 4) and hidden on odd rows, so
            // the rows alternate.
            if (i % 2 == 0)
            {
                go.transform.GetChild(0).GetComponent<UISprite>().gameObject.SetActive(true);
            }
            else
            {
                go.transform.GetChild(0).GetComponent<UISprite>().gameObject.SetActive(false);
            }

            SweepPrefab sw = go.GetComponent<SweepPrefab>();
            spfs.Add(sw);
        }

        // Enabling the grid lays out the newly parented rows, which were all placed at the origin
        // above.
        ChilidList.GetComponent<UIGrid>().enabled = true;

        ChilidList.GetComponent<UIScrollView>().SetDragAmount(1f, 1f, false);
        return spfs;
    }

    public void SetUIinfo(int cnt, int buycnt)
    {
        string str = SystemManager.database.GetLanguagePark("multiLvlInfo", "freecnt");
        string str2 = SystemManager.database.GetLanguagePark("multiLvlInfo", "canbuycnt");
        str = DebugTrace.Printf(str, cnt.ToString());
        str2 = DebugTrace.Printf(str2, buycnt.ToString());

        Freecnt.text = str;
        BuyCnd.text = str2;
    }

    public void Close()
    {
        GUIManager.pad_CopyMap.nineSweepPanel.gameObject.SetActive(false);
        if (GUIManager.pad_CopyMap._NineContent.gameObject.activeSelf && GUIManager.pad_CopyMap.flag)
        {
            GUIManager.pad_CopyMap._NineContent.ModelTrans.gameObject.SetActive(true);
        }
    }
   
}
