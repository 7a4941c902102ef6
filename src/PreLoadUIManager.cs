/*
 * Preloads a fixed pair of NGUI atlases so other code can fetch them by name. StartPreloadUI fills
 * predownloadatlas and starts one loadatlas coroutine per entry. Each coroutine waits on
 * LuaPanelManager and stores the loaded atlas and a lowercased name. GetPreloadedAtlas gives a
 * warning and null until that load has stored a non-null atlas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PreLoadUIManager : MonoBehaviour
{
    public static PreLoadUIManager Instance;
    public PreDownloadAtlas[] predownloadatlas;
    /// <summary>
    /// Each Awake overwrites the static Instance, so the last instance to wake is the one that is
    /// reachable.
    /// </summary>
    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// 开始预加载UI
    /// </summary>
    public void StartPreloadUI()
    {
        predownloadatlas = new PreDownloadAtlas[2];
        predownloadatlas[0] = new PreDownloadAtlas();
        predownloadatlas[0].Name = "AllIcon_Atlas";

        predownloadatlas[1] = new PreDownloadAtlas();
        predownloadatlas[1].Name = "ItemFrameEffect_Atlas";
        DownloadAtlas();       
    }
    /// <summary>
    /// 下载图集
    /// </summary>
    public void DownloadAtlas()
    {        
        if (predownloadatlas != null)
        {
            for (int i = 0; i < predownloadatlas.Length; i++)
            {
                StartCoroutine(loadatlas(predownloadatlas[i]));
            }
        }
    }

    public UIAtlas GetPreloadedAtlas(string name)
    {
        for (int i = 0; i < predownloadatlas.Length; i++)
        {
            // The stored names start in mixed case and become lowercase only in the load callback,
            // so a lookup matches only after that entry has finished loading.
            if (predownloadatlas[i].Name.Equals(name.ToLower()))
            {
                if (predownloadatlas[i].atlas != null)
                {
                    return predownloadatlas[i].atlas;
                }
            }
        }

        Debug.LogWarning("not this preloaded atlas" + name);
        return null;
    }
    IEnumerator loadatlas(PreDownloadAtlas at)
    {
        string name = at.Name.ToLower();
        yield return LuaPanelManager.Instance.StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(name, (atlas) => 
        {
            if (atlas == null)
            {
                Debug.LogError("PreDownloadAtlas  xiazai shibai===" + name);
            }
            // A failed load is logged but still stored, leaving atlas null so GetPreloadedAtlas
            // skips this entry.
            at.atlas = atlas;
            at.Name = name;
        }));
    }
}
