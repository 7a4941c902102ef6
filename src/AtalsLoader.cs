/*
 * Loads NGUI atlas replacements in stages through LuaPanelManager; a static cursor lets each call
 * resume where the previous stage stopped.
 */
using UnityEngine;
using System.Collections;

public class AtalsLoader : MonoBehaviour {

    public UIAtlas[] AllAtlas;
    public static AtalsLoader instence;
    static int loadStep = 0;

    void Start()
    {
        instence = this;
        // Start resets the shared cursor so loading begins again from the first atlas.
        loadStep = 0;
    }

    public IEnumerator LoadAtlas(int step, int max)
    {
        if (AllAtlas != null)
        {
            // The target index is the step/max fraction of the atlas count: with 10 atlases, step
            // 3 of 5 loads indices 0 to 5, and a later step 5 call loads 6 to 9.
            int temploadStep = AllAtlas.Length * step / max;
            while (loadStep < temploadStep)
            {
                yield return StartCoroutine(LuaPanelManager.Instance.LoadAtlas<UIAtlas>(AllAtlas[loadStep].name.ToLower(), (obj) =>
                {
                    if (obj == null)
                    {
                        Debug.LogError("xiazai shibai==="+AllAtlas[loadStep].name);
                    }
                    AllAtlas[loadStep].replacement = obj;
                }));
                loadStep++;
            }
        }
    }
}
