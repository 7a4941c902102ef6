/*
 * Builds a 3D character or plain model under an NGUI panel, dresses it, attaches effects and keeps
 * it drawing in the panel's render order. SpawnGuiCharModel and SpawnNuiModel start coroutines on
 * GameManager.assetBundleNew; these first clear the previous model through DestroyOld, then load
 * the new one and place it with ModelInitialed. ChangeCloth, ChangeWeapon and the two effect
 * methods each check characterGene.isDone, and while it is false they park a retry in an Action
 * field that spawnChar may replay later. SetModeGray and SaveColor share two index-keyed color
 * maps. SetUpRenderQueue copies the panel's draw-call queue onto every renderer and also runs at
 * most once a second from LateUpdate.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class GuiModelBag : MonoBehaviour
{
    /// <summary>
    /// Set only by spawnChar and cleared by DestroyOld; a spawn that is still waiting compares
    /// against it to find out whether a newer spawn replaced it.
    /// </summary>
    CharacterGene characterGene;
    private Transform modelObj;
    Transform modelParent;

    int curjob = 0;
    int cursex = 0;

    /// <summary>
    /// Pending retries for calls made before the gene finished loading. Each field holds only the
    /// latest call of its kind and is nulled after it is replayed.
    /// </summary>
    Action guiModelClothAction = null;
    Action guiModelWpnAction = null;
    Action guiModelWuxunAction = null;
    Action guiModelStrongthAction = null;

    int currentWingId = 0;

    private GameObject strongwpneffect;
    public string strongeffectname;
    private int currentStrongLevel = 0;
    private GameObject wuxunEffect;
    /// <summary>
    /// Original material colors keyed 0, 1, 2… in the order the renderers and their materials are
    /// walked. Restoring depends on the model's renderers and materials keeping that same order.
    /// </summary>
    Dictionary<int, Color> OldSmrColor = new Dictionary<int, Color>();
    Dictionary<int, Color> OldMrColor = new Dictionary<int, Color>();
    Color GrayColor = new Color(0.2f, 0.2f, 0.2f);
    /// <summary>
    /// Going gray first records the current colors. Every material of every skinned and plain mesh
    /// under modelParent is then set to GrayColor, or gets its recorded color back by the same
    /// running index.
    /// </summary>
    public void SetModeGray(bool isGray)
    {
        if (isGray)
        {
            SaveColor();
        }
        if (modelParent != null && modelParent.gameObject.activeSelf && modelParent.childCount != 0)
        {
            SkinnedMeshRenderer[] ms = modelParent.GetComponentsInChildren<SkinnedMeshRenderer>();
            int smrKey = 0;
            for (int i = 0; i < ms.Length; i++)
            {
                SkinnedMeshRenderer m = ms[i];
                for (int j = 0; j < m.materials.Length; j++)
                {
                    if (isGray)
                    {
                        m.materials[j].color = GrayColor;
                    }
                    else
                    {
                        // The key advances only in the restore branch, so it follows the same
                        // material order that SaveColor used when it filled OldSmrColor.
                        int key = smrKey++;
                        if (OldSmrColor.ContainsKey(key))
                        {
                            m.materials[j].color = OldSmrColor[key];
                        }
                    }
                }
            }
            MeshRenderer[] mss = modelParent.GetComponentsInChildren<MeshRenderer>();
            int mrKey = 0;
            for (int i = 0; i < mss.Length; i++)
            {
                MeshRenderer m = mss[i];                
                for (int j = 0; j < m.materials.Length; j++)
                {
                    if (isGray)
                    {
                        m.materials[j].color = GrayColor;
                    }
                    else
                    {
                        int key = mrKey++;
                        if (OldMrColor.ContainsKey(key))
                        {
                            m.materials[j].color = OldMrColor[key];
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fills each map only while it is empty, so a second gray call keeps the first recorded colors
    /// and does not record the gray ones. DestroyOld clears both maps when a model is replaced.
    /// </summary>
    public void SaveColor()
    {
        if (OldSmrColor.Count <= 0)
        {
            if (modelParent != null && modelParent.gameObject.activeSelf)
            {
                SkinnedMeshRenderer[] ms = modelParent.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < ms.Length; i++)
                {
                    SkinnedMeshRenderer m = ms[i];
                    for (int j = 0; j < m.materials.Length; j++)
                    {
                        // Using the current Count as the key gives consecutive keys 0, 1, 2…; with
                        // two renderers of 2 and 3 materials the keys are 0 to 4.
                        OldSmrColor[OldSmrColor.Count] = m.materials[j].color;
                    }
                }
            }
        }
        if (OldMrColor.Count <= 0)
        {
            if (modelParent != null && modelParent.gameObject.activeSelf)
            {
                MeshRenderer[] ms = modelParent.GetComponentsInChildren<MeshRenderer>();
                for (int i = 0; i < ms.Length; i++)
                {
                    MeshRenderer m = ms[i];
                    for (int j = 0; j < m.materials.Length; j++)
                    {
                        OldMrColor[OldMrColor.Count] = m.materials[j].color;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 生成 gui角色模型
    /// </summary>
    /// <param name="job"></param>
    /// <param name="sex"></param>
    /// <param name="clothid"></param>
    /// <param name="weaponId"></param>
    public void SpawnGuiCharModel(Transform parent, int job, int sex, int clothid, int weaponId, float scale = 0, bool isFashioncloth = false, bool isFashionWeapon = false, Action doneAction = null,  int posZ = 150)
    {
        // Returns without spawning when this GameObject is inactive. The coroutine runs on
        // GameManager.assetBundleNew, not on this component.
        if (!base.gameObject.activeSelf) return;

        // A scale of zero or less is passed on as 0, and ModelInitialed then uses its default
        // scale of 150.
        if (scale > 0)
            GameManager.assetBundleNew.StartCoroutine(spawnChar(parent, job, sex, clothid, weaponId, scale, isFashioncloth, isFashionWeapon, doneAction, posZ));
        else
        {
            GameManager.assetBundleNew.StartCoroutine(spawnChar(parent, job, sex, clothid, weaponId, 0, isFashioncloth, isFashionWeapon, doneAction, posZ));
        }
    }
    bool CheckNeedRespawnModel(int job,int sex)
    {
        return true;
    }
    IEnumerator spawnChar(Transform parent, int job, int sex, int clothid, int weaponId, float scale = 0, bool isFashionCloth = false, bool isFashionWeapon = false, Action doneaction = null, int posZ = 150)
    {
        // CheckNeedRespawnModel returns true for every input, so this branch runs on each spawn
        // and rebuilds the model.
        if (CheckNeedRespawnModel(job, sex))
        {
            DestroyOld();
            curjob = job;
            cursex = sex;

            // DestroyOld has just set characterGene to null, so a new gene is always created here
            // with ObjectType.ModelObj and loaded asynchronously.
            if (characterGene == null)
            {
                CharacterGene gene = new CharacterGene(ObjectType.ModelObj);
                characterGene = gene;
                characterGene.Create(job, sex,true);
                while (!gene.isDone)
                {
                    yield return null;
                }
                // A newer spawn during the wait runs DestroyOld and replaces characterGene, so
                // this coroutine's gene is stale. Its root is destroyed so two models never sit
                // under the same parent.
                if (characterGene != gene)
                {
                    if (gene.characterRoot != null)
                        UnityEngine.Object.Destroy(gene.characterRoot);
                    yield break;
                }
            }
            // Places the loaded root under parent, adds UIDragRotation to it, and with rotate 0
            // turns it to face 180 degrees.
            modelObj = characterGene.characterRoot.transform;            
            modelParent = parent;            
            ModelInitialed(scale, 0, posZ);

            modelObj.gameObject.SetActive(true);
            modelObj.gameObject.AddComponent<UIDragRotation>();
        }
        
        //换装
        if (clothid == 0 && guiModelClothAction != null)
        {
            // A cloth id of 0 replays a ChangeCloth call that was deferred while the gene was
            // still loading.
            guiModelClothAction();
            guiModelClothAction = null;
        }
        if(clothid != 0)
        {
            // Fashion cloth ids are used as they are. Other ids go through getEqpAvatarByTpid, and
            // a result of -1 skips the cloth change.
            int clothRealid = 0;
            if (isFashionCloth)
            {
                clothRealid = clothid;
            }
            else
            {
               clothRealid = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid((uint)clothid);
            }
           
            if (clothRealid != -1)
            {
                // The model row is looked up by the raw clothid first, then by its mapped avatar
                // id.
                PlayerAndEquipModel cmodelinfo = SystemManager.database.GetPlayerModel(clothid);
                if (cmodelinfo == null)
                {
                    int m_avatar = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid((uint)clothid);
                    cmodelinfo = SystemManager.database.GetPlayerModel(m_avatar);
                }

                if (cmodelinfo == null)
                {
                    string cloths = clothid.ToString();
                    string carryCloth = cloths + job.ToString();
                    // With no model row found, the id becomes the digits of clothid followed by
                    // the digits of job, e.g. clothid 12 with job 3 gives "123", which parses to
                    // 123.
                    int.TryParse(carryCloth, out clothRealid);
                }
                ChangeCloth(clothRealid);
            }
        }
        
		//换武器
        if (weaponId == 0 && guiModelWpnAction != null)
        {
            // Same replay rule as for cloth: weaponId 0 runs any deferred ChangeWeapon call.
            guiModelWpnAction();
            guiModelWpnAction = null;
        }
        if (weaponId != 0)
        {
            int weaponRealid = 0;
            if (isFashionWeapon)
            {
                weaponRealid = weaponId;
            }
            else
            {
               weaponRealid = LoadConfigManager.svrItemConfig.getEqpAvatarByTpid((uint)weaponId);
            }
            
            if (weaponRealid != -1)
            {
               ChangeWeapon(weaponRealid);
            }
        }

        // Any deferred effect calls run unconditionally once the model and its parts are set up.
        if (guiModelWuxunAction != null)
        {
            guiModelWuxunAction();
            guiModelWuxunAction = null;
        }

        if (guiModelStrongthAction != null)
        {
            guiModelStrongthAction();
            guiModelStrongthAction = null;
        }               

        // doneaction runs before the render queue is set, so it sees the model's materials before
        // they are moved onto the panel's queue.
        if (null != doneaction)
        {
            doneaction();
        }
        //设置渲染层级
        SetUpRenderQueue();
    }
    //------------------------------------------------------------------------------
    public void SpawnNuiModel(Transform parent, int modelId, float scale = 0,float rotate = 0,Action doneaction = null)
    {
        // Model id 0 means nothing to show, so nothing is started and the current model is kept.
        if (modelId == 0) return;
        GameManager.assetBundleNew.StartCoroutine(_spawnNguim(parent, modelId,scale,doneaction,rotate));
    }
    private IEnumerator _spawnNguim(Transform parent, int modelId, float scale = 0,Action doneaction = null,float rotate = 0)
    {
        DestroyOld();

        // Loads a single model through an asset bundle instead of a CharacterGene. characterGene
        // stays null after DestroyOld, so the dress and effect methods are not meant for this
        // model.
        AssetBundles.ABLoadInfo abinfo = GameManager.assetBundleNew.CreateModelAB(modelId,false, true,false,true);
        if (abinfo == null) yield break;
        while (!abinfo.IsDone)     
            yield return null;

        // A failed load ends the coroutine quietly; the old model has already been removed by
        // then.
        if (abinfo.objInst == null) yield break;

        GameObject go = abinfo.objInst as GameObject;

        modelObj = go.transform;
        modelParent = parent;
        
        ModelInitialed(scale,rotate);

        if (null != doneaction)
            doneaction();

        SetUpRenderQueue();

    }
    
    //------------------------------------------------------------------------------
    private void ModelInitialed(float scale,float rotate = 0,float posZ = 150)
    {       
        modelObj.SetParent(modelParent);
        modelObj.localPosition = new Vector3(0, 0, posZ);
        // Scales with an absolute value under 0.1 count as unset and give a uniform scale of 150;
        // otherwise the scale is applied on all three axes.
        if (Mathf.Abs(scale) < 0.1f)
            modelObj.localScale = Vector3.one * 150f;
        else
            modelObj.localScale = Vector3.one * scale;

        // -1 and -2 select two fixed orientations, any other nonzero value is a yaw in degrees,
        // and 0 gives a yaw of 180.
        if (rotate == -1)
            modelObj.localRotation = Quaternion.Euler(0, 109, 180);
        else if(rotate == -2)
        {
            modelObj.localRotation = Quaternion.Euler(90, -73, 0);
        }
        else if (rotate != 0)
            modelObj.localRotation = Quaternion.Euler(0, rotate, 0);
        else
            modelObj.localRotation = Quaternion.Euler(0, 180, 0);
        // The root and all of its children go on layer 23, so effects parented later must be moved
        // onto that layer as well, as the particle callbacks do.
        NGUITools.SetLayer(modelObj.gameObject, 23);
        NGUITools.SetChildLayer(modelObj, 23);
    }
    //------------------------------------------------------------------------------
    private void DestroyOld()
    {                
        // Removes every child of the old parent, not only the model, and resets all per-model
        // state, including the saved gray colors and the tracked wing id.
        if (modelParent != null)                
            NGUITools.DestroyChildren(modelParent);

        modelObj = null;        
        characterGene = null;
        OldSmrColor.Clear();
        OldMrColor.Clear();
        cursex = 0;
        curjob = 0;
        wuxunEffect = null;
        currentWingId = 0;
    }
    //------------------------------------------------------------------------------
    public void ChangeCloth(int clothid)
    {
        // Calling this before any spawn has created a gene fails here. While the gene is loading,
        // the call is stored and retried later with the same id.
        if (!characterGene.isDone)
        {
            guiModelClothAction = () => { ChangeCloth(clothid); };
            return;
        }        
        
        // Changes the body cloth first; a missing model row then only stops the related-part
        // handling below.
        characterGene.ChangeBodyCloth(clothid, true);

        PlayerAndEquipModel playerEquip = SystemManager.database.GetPlayerModel(clothid);
        
        if (playerEquip == null)
        {
            Debug.LogWarning(clothid + " modelid is not exist in CreateAB");
            return;
        }

        // A part previously bound to "Bip001 Spine1" is removed before the new cloth's related
        // part is added, so a cloth change never leaves the old one attached.
        if (currentWingId != 0)
        {
            PlayerAndEquipModel oldClothModel = SystemManager.database.GetPlayerModel(currentWingId);
            if (oldClothModel != null && characterGene.partBindTransform != null)
            {
                characterGene.DestroyPartObject("Bip001 Spine1", oldClothModel.bundlelName);
                currentWingId = 0;
            }
        }

        // A cloth may bring one extra part, its relatedEquip, added as its own part. Only a part
        // bound at "Bip001 Spine1" is tracked in currentWingId for later removal.
        if (playerEquip.relatedEquip != 0)
        {
            PlayerAndEquipModel subModel = SystemManager.database.GetPlayerModel(playerEquip.relatedEquip);
            if (subModel == null)
            {
                Debug.LogWarning(" no model avatar id =" + playerEquip.relatedEquip);
                return;
            }
            if (subModel.bindPoint == "Bip001 Spine1")
                currentWingId = subModel.id;

            characterGene.ChangePartSimple(playerEquip.relatedEquip, true);
        }
    }
	//------------------------------------------------------------------------------
	public void ChangeWeapon(int weaponid)
    {
        // Deferred the same way as ChangeCloth while the gene loads; otherwise the weapon avatar
        // is attached as a simple part.
        if (!characterGene.isDone)
        {
            guiModelWpnAction = () => { ChangeWeapon(weaponid); };
            return;
        }
        characterGene.ChangePartSimple(weaponid,true);
    }

    //------------------------------------------------------------------------------
    public void AddStrongWpnEffect(int carr,int level)
    {
        if (!characterGene.isDone)
        {
            guiModelStrongthAction = () => { AddStrongWpnEffect(carr,level); };
            return;
        }

        // The same level is skipped only once the effect object exists. Because the effect arrives
        // through a callback, a second call made before that callback runs starts another load.
        if (currentStrongLevel == level && strongwpneffect != null) return;
        currentStrongLevel = level;

        if (strongwpneffect != null)
            UnityEngine.Object.Destroy(strongwpneffect);

        // An empty effect name leaves no effect, although the old one has already been destroyed
        // and the new level recorded.
        string effectName = LoadConfigManager.clientGeneralConfig.GetStrongWpnEff(carr, level);
        if (string.IsNullOrEmpty(effectName)) return;
        strongeffectname = effectName;
        // The effect is hung on the "effect_righthand" bind point; if the bind point is missing,
        // nothing is played.
        GameObject parent = GetBindParent(characterGene.partBindTransform, "effect_righthand");
        if (parent != null && parent.transform != null)
        {
            // The particle object only exists once the callback runs; it is then set to unit scale
            // and moved to layer 23 to match the model.
            GameManager.particle.PlayParticleWithName(effectName, parent.transform, 0, (partobj) =>
            {
                strongwpneffect = partobj;
                strongwpneffect.transform.localScale = Vector3.one;
                NGUITools.SetLayer(strongwpneffect, 23);
            });
        }
    }

    //------------------------------------------------------------------------------
    /// <summary>
    /// 添加爵位特效
    /// </summary>
    /// <param name="level">爵位</param>
    /// <param name="camp">阵营</param>
    public void AddWuxunEffectToModel(int level,int camp)
    {
        // Deferred like the other part changes while the gene loads; any existing effect is
        // destroyed before the new one is looked up.
        if (!characterGene.isDone)
        {
            guiModelWuxunAction = () => { AddWuxunEffectToModel(level, camp); };
            return;
        }

        if (wuxunEffect != null)
            UnityEngine.Object.Destroy(wuxunEffect);

        if (characterGene == null) return;

        // The language table entry for key "eff_<level>_<camp>" is expected to hold
        // "<stateType>_<stateId>", e.g. "3_105" gives type 3 and id 105.
        string effectKey = SystemManager.database.GetLanguagePark("nobility_name", "eff_" + level + "_" + camp);
        int stateId = 0;
        int stateType = 0;
        if (!string.IsNullOrEmpty(effectKey))
        {
            // Any other number of parts leaves stateId at 0, which ends the method; non-numeric
            // parts make Convert.ToInt32 throw.
            string[] parts = effectKey.Split('_');
            if (parts.Length == 2)
            {
                stateType = Convert.ToInt32(parts[0]);
                stateId = Convert.ToInt32(parts[1]);
            }
        }

        if (stateId == 0) return;

        StateConfig stateConfig = SystemManager.database.GetStateConfig(stateType, stateId);
        if (stateConfig == null) return;

        // Each particle entry that names both an effect and a bind point is played with "_ngui"
        // appended to its effect name.
        foreach (StatesParticleInfo info in stateConfig.ParticleInfos)
        {
            if (string.IsNullOrEmpty(info.effectName) || string.IsNullOrEmpty(info.effectParentName))
                continue;

            GameObject bindParent = GetBindParent(characterGene.partBindTransform, info.effectParentName);
            if (bindParent != null && bindParent.transform != null)
            {
                GameManager.particle.PlayParticleWithName(info.effectName + "_ngui", bindParent.transform, 0, (partobj) =>
                {
                    // Each arriving particle destroys the one stored before it, so with several
                    // particle entries only the last one to load stays on the model.
                    if (wuxunEffect != null)
                        UnityEngine.Object.Destroy(wuxunEffect);
                    wuxunEffect = partobj;
                    wuxunEffect.transform.localScale = Vector3.one;
                    NGUITools.SetLayer(wuxunEffect, 23);
                });
            }
        }
    }

    /// <summary>
    /// Returns null when the bind data or the named bind point is missing, so callers only need to
    /// check the result.
    /// </summary>
    public static GameObject GetBindParent(PartBindTransform bindTrans, string name)
    {
        if (bindTrans == null) return null;
        var trans = bindTrans.GetBindParent(name);
        if (trans == null) return null;
        return trans.gameObject;
    }
    void OnDisable()
    {
        StopAllCoroutines();
    }

    void LateUpdate()
    {
        // Uses unscaled real time, so the render queue is refreshed about once a second even while
        // Time.timeScale is 0.
        if(Time.realtimeSinceStartup - cacheRendTime > 1f)
        {
            cacheRendTime = Time.realtimeSinceStartup;
            SetUpRenderQueue();
        }
    }
    float cacheRendTime = 0;
    UIPanel cachePanel = null;

    /// <summary>
    /// Moves every material under modelParent onto the panel's draw-call render queue, so the model
    /// draws in step with the panel's widgets.
    /// </summary>
    public void SetUpRenderQueue()
    {
        if (modelParent != null && modelParent.gameObject.activeSelf)
        {
            UIDrawCall cachedrawcall = null;
            // The panel is found once and then kept in cachePanel for later calls.
            if (cachePanel == null)
            {
                UIPanel panel = NGUITools.FindInParents<UIPanel>(modelParent);
                if (panel == null)
                {
                    return;
                }
                cachePanel = panel;
            }

            // When the panel has several active draw calls, the loop keeps the last one in
            // UIDrawCall.activeList.
            for (int i = 0; i < UIDrawCall.activeList.size; i++)
            {
                if (UIDrawCall.activeList[i].panel == cachePanel)
                {
                    cachedrawcall = UIDrawCall.activeList[i];

                }
            }
            if (cachedrawcall == null)
            {
                return;
            }

            // With no draw call for the panel yet, the method returns early and the one-second
            // refresh in LateUpdate tries again.
            int modelrenderqueue = cachedrawcall.finalRenderQueue;


            // Skinned meshes get the queue on all of their materials; plain meshes and particle
            // renderers get it only on their main material.
            SkinnedMeshRenderer[] smrs = modelParent.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (var smr in smrs)
            {
                for (int i = 0; i < smr.materials.Length; i++)
                {
                    smr.materials[i].renderQueue = modelrenderqueue;                   
                }
            }
            MeshRenderer[] mrs = modelParent.GetComponentsInChildren<MeshRenderer>();
            foreach (var smr in mrs)
            {
                smr.material.renderQueue = modelrenderqueue;
            }
            ParticleRenderer[] pars = modelParent.GetComponentsInChildren<ParticleRenderer>();
            foreach (var a in pars)
            {
                a.material.renderQueue = modelrenderqueue;
            }

            ParticleSystem[] ps = modelParent.GetComponentsInChildren<ParticleSystem>();
            foreach (var a in ps)
            {
                a.GetComponent<Renderer>().material.renderQueue = modelrenderqueue;
            }
        }
    }
}
