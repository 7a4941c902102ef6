/*
 * Builds and dresses a character model at runtime: the base body comes from the object cache or an
 * asset bundle, then cloth skins, bound parts and weapons are loaded in coroutines hosted by
 * GameManager.assetBundleNew. Create, or InitDataWithModelReady for an object that already exists,
 * must run first, because the part and cloth calls need characterRoot, normalRoot and
 * partBindTransform. equipsModelCache holds the model id last requested for each bind point, and a
 * finished load that no longer matches it destroys itself, so only the latest request is kept. The
 * destroy flag set by DestroyCha makes pending body and cloth loads discard their results.
 * ObjectType decides which shaders and layers the skins and weapons get.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;

public class CharacterGene
{
    //用于单独控制的模型. 如翅膀, 武器, 士兵等
    public PartBindTransform partBindTransform = null;

    //人物根节点
    public GameObject characterRoot = null;

    //一般和相机有烟雾中的反映,用NormalRoot 发背景色
    public GameObject normalRoot = null;
    //一般和相机有烟雾中的不反映，用于NguiRoot:类似主角
    public GameObject nguiRoot = null;

    /// <summary>
    /// True as soon as characterRoot is assigned, which happens before the bones, skin and part
    /// bindings are set up in _Create.
    /// </summary>
    public bool isDone
    {
        get
        {
            return (this.characterRoot != null);
        }
    }

    private GameObject showBody = null;
    private bool destroy = false;
    private bool hide = false;

    //初始化的性别职业
    public int baseModelId = 0;
    /// <summary>
    /// Maps a bind point name, or "body" for the cloth, to the last requested model id, with 0
    /// after removal; load coroutines compare against it to drop results from requests made after
    /// theirs.
    /// </summary>
    private Dictionary<string, int> equipsModelCache = new Dictionary<string, int>();
    private ObjectType charobtype;

    /// <summary>
    /// bonetrans and boneNames are parallel lists, so boneNames[j] is the name of bonetrans[j];
    /// _ChangeBodyCloth matches bones by these names.
    /// </summary>
    private Transform[] bonetrans = null;
    private List<string> boneNames = null;
    private SkinnedMeshRenderer baseSkinMesh = null;
    private SkinnedMeshRenderer newSkinMesh = null;
    private SkinnedMeshRenderer[] skins;
    /// <summary>
    /// The object type is read by ChangeSkinShader and ChangeWeaponShader; any type other than
    /// MajorCharacter or RemoteCharacter gets no shader or layer change.
    /// </summary>
    public CharacterGene(ObjectType type)
    {
        charobtype = type;
    }

    /// <summary>
    /// Model Ready
    /// 窃取模型引用。使用之前已生成好的对象
    /// </summary>
    public void InitDataWithModelReady(GameObject rootObj, int effectLevel,int job,int modelId)
    {
        // Adopts rootObj without loading anything and keeps a normalRoot already set by the
        // caller; bones and skins are not gathered here, so _ChangeBodyCloth collects them on
        // first use because skins is still null.
        characterRoot = rootObj;

        if (this.normalRoot == null)
        {
            this.normalRoot = characterRoot;
            Debug.Log("!!!!! normalRoot is null ");
        }
       
        this.partBindTransform = new PartBindTransform();
        this.partBindTransform.StartBindTransform(normalRoot.transform);
    }

    public void Create(int job, int sex, bool isNGUI)
    {
        // The coroutine runs on the asset bundle manager's MonoBehaviour, not on this plain class,
        // so it lives as long as that component does.
        AssetBundleManagerNew mono = GameManager.assetBundleNew;
        mono.StartCoroutine(_Create(job, sex, isNGUI));
    }

    IEnumerator _Create(int job, int sex, bool isNGUI)
    {
        // A second Create after the body exists does nothing, so a character is built at most once
        // until DestroyCha is called with destroyObject true.
        if (this.characterRoot != null)
        {
            Debug.Log("!!! character root is exist");
            yield break;
        }
        AssetBundleManagerNew ab = GameManager.assetBundleNew;
        //等待人物身体模型读取
        baseModelId = this.GetModelByJobAndSex(job, sex);
        // A pooled instance is tried first; only when the cache returns null is the asset bundle
        // loaded.
        GameObject baseObj = GameManager.objectCacheMgr.SpawnByModelID(CacheType.ResName_Model, this.baseModelId);
        if(baseObj == null)
        {
            ABLoadInfo abinfo = ab.CreateModelAB(this.baseModelId, false, true, false,isNGUI);
            if (abinfo == null)
            {
                yield break;
            }
            while (!abinfo.IsDone)
            {
                yield return null;
            }
            //等待可能被打断
            if (destroy)
            {
                GameObject orphanObj = abinfo.objInst as GameObject;
                if (orphanObj != null)
                {
                    GameObject.Destroy(orphanObj);
                }
                yield break;
            }
            baseObj = abinfo.objInst as GameObject;
            if (baseObj == null)
            {
                Debug.Log("!!! generate char base model error " + this.baseModelId);
                yield break;
            }
        }
       

        if (baseObj == null) yield break;

        // The body is deactivated here and nothing later in this method activates it.
        baseObj.SetActive(false);
        Transform btf = baseObj.transform;
       
        int cnt = btf.childCount;

        // A normalRoot set by the caller before Create is kept; otherwise the body itself becomes
        // normalRoot, and bones, skins and part bindings are all read from it.
        if (this.normalRoot == null)
        {
            this.normalRoot = baseObj;
        }
        this.characterRoot = baseObj;

        // Order matters: bones and baseSkinMesh must be gathered before ChangeSkinShader, which
        // works on baseSkinMesh.
        this.GetbonesAndBaseSkin();
        this.ChangeSkinShader();

        // partBindTransform is created last; until it exists GetPartObject returns null, so
        // ChangePart and BindModel log "no part" and do nothing.
        this.partBindTransform = new PartBindTransform();
        this.partBindTransform.StartBindTransform(normalRoot.transform);
    }

    
    public SkinnedMeshRenderer baseMesh
    {
        get
        {
            return this.baseSkinMesh;
        }
    }

    /// <summary>
    /// Collects every transform under normalRoot, the root included, with their names, and caches
    /// the skinned renderers; the bone lists are rebuilt only when bonetrans is null or empty, as
    /// after DestroyCha.
    /// </summary>
    void GetbonesAndBaseSkin()
    {
        if (normalRoot == null)
        {
            return ;
        }

        if (bonetrans == null || bonetrans.Length == 0)
        {
            bonetrans = normalRoot.transform.GetComponentsInChildren <Transform>();
            if (boneNames == null)
            {
                boneNames = new List<string>();
            }
            boneNames.Clear();
            for (int i = 0; i <bonetrans.Length; i++)
            {
                boneNames.Add(bonetrans[i].name);
            }
        }
        if (skins == null)
        {
            this.skins = normalRoot.GetComponentsInChildren<SkinnedMeshRenderer>();
        }
        // More than one skinned renderer is only logged; the method still goes on.
        if (this.skins.Length > 1)
        {
            Debug.LogError("there are 2 more skin in body");
        }

        // The first skinned renderer found becomes the base skin that cloth changes hide and
        // RemoveBodyCloth shows again.
        baseSkinMesh = normalRoot.GetComponentInChildren<SkinnedMeshRenderer>();
        if (baseSkinMesh == null)
        {
            Debug.LogError("can not find base skin mesh");
        }

    }

    /// <summary>
    /// The id is stored before the load starts, so if a second call comes before the first load
    /// ends, the first load finds a different id and destroys its result.
    /// </summary>
    public void ChangeBodyCloth(int clothid,bool isNgui = false)
    {
        this.equipsModelCache["body"] = clothid;
        AssetBundleManagerNew mono = GameManager.assetBundleNew;
        mono.StartCoroutine(_ChangeBodyCloth(clothid, isNgui));
    }

    /// <summary>
    /// Setting "body" to 0 also makes any cloth load still running discard its object, since no
    /// real id matches 0; the base skin is shown again only if a cloth skin was applied before.
    /// </summary>
    public void RemoveBodyCloth(int clothid)
    {
        if (this.characterRoot == null)
        {
            Debug.Log("!!! character root is not exist");
            return;
        }

        this.equipsModelCache["body"] = 0;

        if (this.newSkinMesh != null)
        {
            this.newSkinMesh.gameObject.SetActive(false);
            this.baseSkinMesh.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Loads a cloth prefab that holds a SkinnedMeshRenderer and a SkinBonesRecord, remaps its
    /// bones onto the body's skeleton by name, and swaps it in for the base skin or for the
    /// previous cloth.
    /// </summary>
    IEnumerator _ChangeBodyCloth(int clothid, bool isNgui)
    {
        if (this.characterRoot == null)
        {
            Debug.Log("!!! character root is not exist");
            yield break;
        }

        AssetBundleManagerNew ab = GameManager.assetBundleNew;

        ABLoadInfo abinfo = ab.CreateModelAB(clothid, false, true, false,isNgui);
        if (abinfo == null)
        {
            yield break;
        }

        while (!abinfo.IsDone)
        {
            yield return null;
        }

        //等待可能被打断
        if (this.destroy)
        {
            GameObject orphanSkin = abinfo.objInst as GameObject;
            if (orphanSkin != null)
            {
                GameObject.Destroy(orphanSkin);
            }
            yield break;
        }

        GameObject newskinobj = abinfo.objInst as GameObject;

        if (newskinobj == null)
        {
            Debug.Log("!!! generate char base model error " + clothid);
            yield break;
        }


        // Drops the object when ChangeBodyCloth or RemoveBodyCloth ran with another id during the
        // load.
        if (!this.equipsModelCache.ContainsKey("body") || this.equipsModelCache["body"] != clothid)
        {
            GameObject.Destroy(newskinobj);
            yield break;
        }

        // Bones and skins are gathered lazily here for bodies adopted through
        // InitDataWithModelReady.
        if (this.skins == null)
        {
            this.GetbonesAndBaseSkin();
        }
        if (this.skins == null)
        {
            Debug.LogError("no skin");
            GameObject.Destroy(newskinobj);
            yield break;
        }

        SkinnedMeshRenderer newskin = newskinobj.GetComponent<SkinnedMeshRenderer>();
        SkinBonesRecord skinbonesRecord = newskinobj.GetComponent<SkinBonesRecord>();
        if (newskin == null)
        {
            Debug.LogError("new skin obj no skinnedmeshrender " + newskinobj.name);
            GameObject.Destroy(newskinobj);
            yield break;
        }
        if (skinbonesRecord == null)
        {
            Debug.LogError("new skin obj no SkinBonesRecord " + newskinobj.name);
            GameObject.Destroy(newskinobj);
            yield break;
        }
        List<Transform> bones = new List<Transform>(40);
        // For each bone name in the record, the first body transform with that name is taken; a
        // name with no match adds nothing, so bones keeps the record's order minus unmatched
        // names.
        for (int i = 0; i < skinbonesRecord.BoneNames.Count; i++)
        {
            for (int j = 0; j < bonetrans.Length; j++)
            {
                if (this.boneNames[j] == skinbonesRecord.BoneNames[i])
                {
                    bones.Add(bonetrans[j]);
                    break;
                }
            }
        }
        if (this.normalRoot == null)
        {
            GameObject.Destroy(newskinobj);
            yield break;
        }
        // First cloth: the base skin is hidden and the new skin becomes newSkinMesh.
        if (this.newSkinMesh == null)
        {
            this.newSkinMesh = newskin;
            newskin.bones = bones.ToArray();

            newskinobj.transform.SetParent(this.normalRoot.transform);
            newskinobj.transform.localPosition = Vector3.zero;
            newskinobj.transform.localEulerAngles = new Vector3(-90, 0, 0);
            newskinobj.transform.localScale = Vector3.one;
            this.baseSkinMesh.gameObject.SetActive(false);
            newskinobj.SetActive(true);
        }
        else
        {
            // Later cloth: the new skin is placed and activated before the old cloth object is
            // destroyed at once, then replaces it as newSkinMesh.
            newskin.bones = bones.ToArray();

            newskinobj.transform.SetParent(this.normalRoot.transform);
            newskinobj.transform.localPosition = Vector3.zero;
            newskinobj.transform.localEulerAngles = new Vector3(-90, 0, 0);
            newskinobj.transform.localScale = Vector3.one;
            this.baseSkinMesh.gameObject.SetActive(false);

            newskinobj.SetActive(true);

            UnityEngine.Object.DestroyImmediate(this.newSkinMesh.gameObject);
            this.newSkinMesh = newskin;

        }
        // The cloth renderer is set to update off screen, and on the NGUI path its object is moved
        // to layer 23; ChangeSkinShader then sets its layer again for MajorCharacter or
        // RemoteCharacter.
        this.newSkinMesh.updateWhenOffscreen = true;
        if (isNgui)
        {
            NGUITools.SetLayer(this.newSkinMesh.gameObject, 23); 
        }
        this.ChangeSkinShader();
    }

    /// <summary>
    /// Two ids per job starting at 10000: sex 1 gives the even id and sex 2 the next one, e.g. job
    /// 1 gives 10002 and 10003.
    /// </summary>
    int GetModelByJobAndSex(int job, int sex)
    {
        return 10000 + 2 * job + sex - 1;
    }
    int GetModelByClothID(int clothid)
    {
        return 0;
    }

   


    //---------decostruction-----------
    /// <summary>
    /// 读,置空.
    /// </summary>
    public void DestroyCha(bool destroyObject = true)
    {
        // Raised first so that body and cloth coroutines still waiting on a load destroy their
        // result instead of attaching it.
        this.destroy = true;
        // With destroyObject false the root object is left alive and characterRoot keeps its
        // reference, so isDone stays true; the other references are cleared either way.
        if (destroyObject && this.characterRoot != null)
        {
            UnityEngine.Object.Destroy(this.characterRoot);
            characterRoot = null;
        }
        bonetrans = null;
        this.partBindTransform = null;

        this.normalRoot = null;
        this.nguiRoot = null;
        this.showBody = null;
    }



    /// <summary>
    /// 显示,隐藏
    /// </summary>
    public void Show(bool flag)
    {
        // The requested state is recorded even before the character exists; the parts are shown or
        // hidden only once characterRoot is set.
        this.hide = !flag;
        if (this.characterRoot == null)
        {
            return;
        }

        if (this.partBindTransform != null)
        {
            this.partBindTransform.ShowAll(flag);
        }
    }

    public void ShowPart(string partName, bool flag)
    {
        if (this.partBindTransform != null)
        {
            this.partBindTransform.Show(partName, flag);
        }
    }

    public void ShowPartChild(string partName, bool flag)
    {
        if (this.partBindTransform != null)
        {
            this.partBindTransform.ShowChild(partName, flag);
        }
    }
    /// <summary>
    /// Binds modelId with no callback and with the byLight layer pass on.
    /// </summary>
    public void ChangePartSimple(int modelId,bool isNgui = false)
    {
        this.ChangePart(modelId, isNgui, null, true);
    }

    /// <summary>
    /// Looks up the model template and binds the same model to its bindPoint and, when set, to its
    /// leftBindPoint, so one call can start two loads.
    /// </summary>
    public void ChangePart(int modelId, bool isNgui,System.Action<int, GameObject, string> action, bool byLight = true)
    {
        BaseModelTemplate model = SystemManager.database.GetModle(modelId);
        if (model == null)
        {
            Debug.Log("!!! ChangePart error - no model " + modelId);
            return;
        }
        if (!string.IsNullOrEmpty(model.bindPoint))
        {
            BindModel(model.bindPoint, modelId,isNgui, action, byLight);
        }
        if (!string.IsNullOrEmpty(model.leftBindPoint))
        {
            BindModel(model.leftBindPoint, modelId,isNgui, action, byLight);
        }
    }

    /// <summary>
    /// Resolves the bind point object, clears what is bound there, records modelId in
    /// equipsModelCache and starts the load coroutine.
    /// </summary>
    private void BindModel(string bingPoint, int modelId, bool isNgui, System.Action<int, GameObject, string> action, bool byLight = true)
    {
        GameObject po = this.GetPartObject(bingPoint);
        if (po == null)
        {
            Debug.Log("!!! ChangePart error - no part " + bingPoint);
            return;
        }
        Transform pt = po.transform;
        if (pt == null)
        {
            Debug.Log("!!! ChangePart error - no part " + bingPoint);
            return;
        }

        // Spine1 attachments are not cleared, so several can stack there; DestroyPartObject writes
        // 0 to the cache, so modelId must be recorded after it for the coroutine's check to pass.
        if (this.partBindTransform != null && bingPoint != "Bip001 Spine1")
        {
            this.DestroyPartObject(bingPoint);
        }


        //记录装备穿装备
        this.equipsModelCache[bingPoint] = modelId;

        AssetBundleManagerNew mono = GameManager.assetBundleNew;
        mono.StartCoroutine(_CreatePartModel(modelId, pt, isNgui, action, byLight, bingPoint));
    }

    /// <summary>
    /// Loads a part model by id, parents it to the bind point with zero local offset, sets its
    /// layers and shaders, activates it and calls action with id, object and bind point.
    /// </summary>
    IEnumerator _CreatePartModel(int modelId, Transform parent,bool isNgui, System.Action<int, GameObject, string> action = null, bool byLight = true, string bindPoint = "")
    {
        ABLoadInfo abinfo = GameManager.assetBundleNew.CreateModelAB(modelId, false, true, false,isNgui);
        if (abinfo == null)
        {
            yield break;
        }
        while (!abinfo.IsDone)
        {
            yield return null;
        }
        GameObject modelObj = abinfo.objInst as GameObject;
        if (modelObj == null)
        {
            Debug.Log("!!! change char model error " + modelId);
            yield break;
        }

        // A parent compares equal to null once its object is destroyed, for instance when the
        // character is gone; the loaded object is then destroyed.
        if (parent == null)
        {
            GameObject.Destroy(modelObj);
            yield break;
        }
        //弥补短线钟决定接下来要穿什么，就是一会儿在缓存中要穿什么
        if (!this.equipsModelCache.ContainsKey(bindPoint) || this.equipsModelCache[bindPoint] != modelId)
        {
            // Another model was requested for this bind point, or it was cleared to 0, while
            // loading; this older result is dropped.
            GameObject.Destroy(modelObj);
            yield break;
        }

        Transform trans = modelObj.transform;
        trans.parent = parent;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        // Scale is reset only on the NGUI path; otherwise the prefab keeps its own local scale
        // under the bind point.
        if (isNgui)
        {
            trans.localScale = Vector3.one;
        }


        // Every renderer in the model, inactive ones included, goes to the Item scene layer.
        if (byLight)
        {


            MeshRenderer[] mrs = trans.GetComponentsInChildren<MeshRenderer>(true);
			foreach(MeshRenderer mr  in mrs)
			{
                CheckEnvironment.SetLayer(mr.gameObject, SceneLayer.Item);
            }
            SkinnedMeshRenderer[] smrs = trans.GetComponentsInChildren<SkinnedMeshRenderer>(true);
			foreach(SkinnedMeshRenderer smr in smrs)
			{
                CheckEnvironment.SetLayer(smr.gameObject, SceneLayer.Item);
			}


        }
        // Runs after the byLight pass, so on the NGUI path layer 23 replaces the Item layer on the
        // model and its children.
        if (isNgui)
        {
            NGUITools.SetLayer(modelObj, 23);
            NGUITools.SetChildLayer(modelObj.transform, 23);
        }


        // Left-hand items get the weapon shader, which also resets the root's layer for
        // MajorCharacter or RemoteCharacter.
        if (bindPoint == "addon_lefthand")
        {
            ChangeWeaponShader(trans);
        }

        modelObj.SetActive(true);
        if (action != null && modelObj != null)
        {
            action(modelId, modelObj, bindPoint);
        }
    }

    /// <summary>
    /// Resets the cache entry to 0 before removing the object, which also makes any load pending
    /// for this bind point discard its result.
    /// </summary>
    public void DestroyPartObject(string bindpoint, string bundlename = null)
    {
        this.equipsModelCache[bindpoint] = 0;
        if (this.partBindTransform != null)
        {
            this.partBindTransform.DestroyPartObject(bindpoint, bundlename);
        }
    }

    //在部位上添加某个Transform
    public void AddGoToPartObj(Transform go, string partname, string goname)
    {
        // The transform is renamed so RmvGoInPartObj can find it later by goname; it is put at
        // zero local position and rotation, and its scale is left as is.
        if (go == null)
        {
            return;
        }
        GameObject po = this.GetPartObject(partname);
        if (po == null)
        {
            return;
        }
        go.name = goname;
        go.SetParent(po.transform);
        go.localPosition = Vector3.zero;
        go.localEulerAngles = Vector3.zero;
    }


    /// <summary>
    /// 从部位上移除Transform
    /// </summary>
    /// <param name="partname"></param>
    /// <param name="goname"></param>
    /// <param name="isDestroy">true:移除的时候销毁--false再设置父节点</param>
    /// <param name="targetParent">如果不是销毁，移差之后的父节点</param>
    /// <param name="targetPos">如果不是销毁，移差之后的位置</param>
    /// <param name="angle">如果不是销毁，移差之后的位置</param>
    public void RmvGoInPartObj(string partname, string goname, bool isDestroy, Transform targetParent, Vector3 targetPos, Vector3 angle)
    {
        // Only direct children of the part are searched by name; when isDestroy is false and
        // targetParent is null nothing changes, and targetPos and angle are world-space values.
        GameObject po = this.GetPartObject(partname);
        if (po == null)
        {
            return;
        }

        Transform t = po.transform.FindChild(goname);
        if (t == null)
        {
            return;
        }

        if (isDestroy)
        {
            GameObject.Destroy(t.gameObject);
        }
        else
        {
            if (targetParent != null)
            {
                t.SetParent(targetParent);
                t.position = targetPos;
                t.eulerAngles = angle;
            }

            
        }
    }

    /// <summary>
    /// Returns null until partBindTransform exists, even for "body", which otherwise resolves to
    /// characterRoot instead of a bound part.
    /// </summary>
    public GameObject GetPartObject(string partName)
    {
        if (this.partBindTransform == null)
        {
            return null;
        }
        if (partName == "body")
        {
            return this.characterRoot;
        }
        return this.partBindTransform.GetPartObject(partName);
    }

    /// <summary>
    /// Replaces shaders on the base skin and the current cloth skin according to the character
    /// type, and moves both to that type's layer.
    /// </summary>
    private void ChangeSkinShader()
    {
        if (this.charobtype == ObjectType.MajorCharacter)
        {
            if (baseSkinMesh != null)
            {
                for (int i = baseSkinMesh.materials.Length - 1; i >= 0; i--)
                {
                    string shadername = baseSkinMesh.materials[i].shader.name;
                    // MajorCharacter: each material whose shader name lacks "main" gets the
                    // main-role skin shader.
                    if (shadername.IndexOf("main") < 0)
                    {
                        baseSkinMesh.materials[i].shader = PlayerManager.Instance.mainRoleSkinShader;
                    }
                }
                baseSkinMesh.gameObject.layer = LayerMask.NameToLayer("Player");



            }
            if (newSkinMesh != null)
            {
                for (int i = newSkinMesh.materials.Length - 1; i >= 0; i--)
                {
                    string shadername = newSkinMesh.materials[i].shader.name;
                    if (shadername.IndexOf("main") < 0)
                    {
                        newSkinMesh.materials[i].shader = PlayerManager.Instance.mainRoleSkinShader;
                    }
                }
                newSkinMesh.gameObject.layer = LayerMask.NameToLayer("Player");
            }
        }
        else if (this.charobtype == ObjectType.RemoteCharacter)
        {
            if (baseSkinMesh != null)
            {
                for (int i = baseSkinMesh.materials.Length - 1; i >= 0; i--)
                {
                    string shadername = baseSkinMesh.materials[i].shader.name;
                    // RemoteCharacter: only shaders whose name has "main" after its first
                    // character are switched; a name starting with "main" gives index 0 and stays.
                    if (shadername.IndexOf("main") > 0)
                    {
                        baseSkinMesh.materials[i].shader = PlayerManager.Instance.remotePlayerSkinShader;
                    }
                }
                baseSkinMesh.gameObject.layer = LayerMask.NameToLayer("RemotePlayer");
            }
            if (newSkinMesh != null)
            {
                for (int i = newSkinMesh.materials.Length - 1; i >= 0; i--)
                {
                    string shadername = newSkinMesh.materials[i].shader.name;
                    if (shadername.IndexOf("main") > 0)
                    {
                        newSkinMesh.materials[i].shader = PlayerManager.Instance.remotePlayerSkinShader;
                    }
                }
                newSkinMesh.gameObject.layer = LayerMask.NameToLayer("RemotePlayer");
            }
            
        }
    }
    /// <summary>
    /// Works on the MeshRenderer of the weapon root only, not its children; with no renderer the
    /// loop runs zero times and only the layer changes.
    /// </summary>
    private void ChangeWeaponShader(Transform weapon)
    {
        if (this.charobtype == ObjectType.MajorCharacter)
        {
            if (weapon != null)
            {
                MeshRenderer weaponMeshRender = weapon.GetComponent<MeshRenderer>();
               
                for (int i = (weaponMeshRender != null ? weaponMeshRender.materials.Length : 0) - 1; i >= 0; i--)
                {
                    string shadername = weaponMeshRender.materials[i].shader.name;
                    // Same pattern as the skins, with "weapon" as the marker: the main role
                    // replaces shaders lacking it, remote characters those with it past index 0.
                    if (shadername.IndexOf("weapon") < 0)
                    {
                        weaponMeshRender.materials[i].shader = PlayerManager.Instance.mainRoleWeaponShader;
                    }
                }
                weapon.gameObject.layer = LayerMask.NameToLayer("Player");
            }
        }
        else if (this.charobtype == ObjectType.RemoteCharacter)
        {
            if (weapon != null)
            {
                MeshRenderer weaponMeshRender = weapon.GetComponent<MeshRenderer>();
                for (int i = (weaponMeshRender != null ? weaponMeshRender.materials.Length : 0) - 1; i >= 0; i--)
                {
                    string shadername = weaponMeshRender.materials[i].shader.name;
                    if (shadername.IndexOf("weapon") > 0)
                    {
                        weaponMeshRender.materials[i].shader = PlayerManager.Instance.remotePlayerWeaponShader;
                    }
                }
                weapon.gameObject.layer = LayerMask.NameToLayer("RemotePlayer");
            }
        }
    }
    /// <summary>
    /// Binds a model by name: bBody_ 0 targets the character root, 1 the left hand and any other
    /// value Spine1; the name-based coroutine does not consult equipsModelCache.
    /// </summary>
    public void ChangePart(string style_, int bBody_,bool isNgui, System.Action action = null, bool byLight = true)
    {
        if (style_ == string.Empty)
        {
            Debug.Log("!!! ChangePart error - no model " + style_);
            return;
        }

        string bindPoint = string.Empty;
        if (bBody_ == 0) bindPoint = "body";
        else if (bBody_ == 1) bindPoint = "addon_lefthand";
        else bindPoint = "Bip001 Spine1";

        GameObject po = this.GetPartObject(bindPoint);
        if (po == null)
        {
            Debug.Log("!!! ChangePart error - no part " + bindPoint);
            return;
        }
        Transform pt = po.transform;
        if (pt == null)
        {
            Debug.Log("!!! ChangePart error - no part " + bindPoint);
            return;
        }

        // As in BindModel, Spine1 keeps what it already holds; other bind points are cleared
        // first.
        if (this.partBindTransform != null && bindPoint != "Bip001 Spine1")
        {
            this.DestroyPartObject(bindPoint);
        }

        AssetBundleManagerNew mono = GameManager.assetBundleNew;
        mono.StartCoroutine(_CreatePartModel(style_, pt,isNgui, action, byLight, bindPoint));
    }

    /// <summary>
    /// Matches the id-based overload but loads by name, never compares against equipsModelCache,
    /// and calls action with no arguments.
    /// </summary>
    IEnumerator _CreatePartModel(string style_, Transform parent,bool isNgui, System.Action action = null, bool byLight = true, string bindPoint = "")
    {
        ABLoadInfo abinfo = GameManager.assetBundleNew.CreateModelAB(style_, false, true, false,isNgui);
        if (abinfo == null)
        {
            yield break;
        }
        while (!abinfo.IsDone)
        {
            yield return null;
        }
        GameObject modelObj = abinfo.objInst as GameObject;
        if (modelObj == null)
        {
            Debug.Log("!!! change char model error " + style_);
            yield break;
        }

        if (parent == null)
        {
            GameObject.Destroy(modelObj);
            yield break;
        }

        Transform trans = modelObj.transform;
        trans.parent = parent;
        trans.localPosition = Vector3.zero;
        trans.localRotation = Quaternion.identity;
        if (isNgui)
        {
            trans.localScale = Vector3.one;
        }


        if (byLight)
        {


            MeshRenderer[] mrs = trans.GetComponentsInChildren<MeshRenderer>(true);
			foreach(MeshRenderer mr  in mrs)
			{
                CheckEnvironment.SetLayer(mr.gameObject, SceneLayer.Item);
            }
            SkinnedMeshRenderer[] smrs = trans.GetComponentsInChildren<SkinnedMeshRenderer>(true);
			foreach(SkinnedMeshRenderer smr in smrs)
			{
                CheckEnvironment.SetLayer(smr.gameObject, SceneLayer.Item);
			}


        }

        if (isNgui)
        {
            NGUITools.SetLayer(modelObj, 23);
            NGUITools.SetChildLayer(modelObj.transform, 23);
        }


        if (bindPoint == "addon_lefthand")
        {
            ChangeWeaponShader(trans);
        }

        modelObj.SetActive(true);
        if (action != null && modelObj != null)
        {
            action();
        }
    }
}
