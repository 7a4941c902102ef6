/*
 * Loads an NPC's model from its template, places it on the terrain and registers it with the
 * player manager and the head display, then handles distance culling, a random idle animation and
 * timed removal each frame. The spawn coroutine runs on the asset bundle manager's behaviour and
 * waits for the model to load. It stops early on an unknown template, a missing bundle, a failed
 * instance or an NPC that was removed while loading. Fake NPCs skip registration and every step of
 * Update.
 */
using UnityEngine;
using System.Collections;
using AssetBundles;
using Nordarix;
using Mogo.Util;
using System;

public class NPCController : BaseController
{
    private static NPCController _instance;
    NpcData npcTemplate;
    public double ctm;
    public double dis_tm;
    public bool IsFakeNpc;//标记是工会成就台中出现的npc
    public static NPCController Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        ObType = ObjectType.Npc;
        // Every Awake overwrites the static reference, so Instance returns the controller that
        // woke last.
        _instance = this;
    }

    public void Spawn(NPCInfo info, Action<NPCController> doneaction, bool isFake)
    {
        GameManager.assetBundleNew.StartCoroutine(_Spawn(info, doneaction, isFake));
    }
    
    IEnumerator _Spawn(NPCInfo info, Action<NPCController> doneaction, bool isfake)
    {
        // The offset moves NPC ids into their own range, for example nid 42 becomes 100000042,
        // which is also the key used in Recipients and for removal.
        IID = info.nid + 100000000;
        ctm = info.ctm;
        dis_tm = info.dis_tm;
        yield return null;
        // An unknown id ends spawning quietly, and doneaction is never called.
        if (!SystemManager.database.npcIndexs.TryGetValue((int)info.nid, out npcTemplate)) yield break;
        int modelId = npcTemplate.modelId;
        var abinfo = GameManager.assetBundleNew.CreateModelAB(modelId, false, true, true, false);
        if (abinfo ==null)
        {
            Debug.LogError(" npc modelid"+modelId+" not exist"); 
            yield break;
        }
        // This polls once per frame until the bundle has finished loading.
        while (!abinfo.IsDone)
            yield return null;
        if (abinfo.objInst == null) yield break;
        MainObject = gameObject;
        CoreModel = abinfo.objInst as GameObject;
        // If the NPC was removed while its model was loading, this destroys both this object and
        // the new model instance.
        if (IsRemoved)
        {
            Destroy(gameObject);
            Destroy(CoreModel);
            yield break;
        }
        isModelSpawnedOver = true;

        // This covers only the objects already under this one, because the model is not parented
        // until later.
        Collider[] colliders = MainObject.GetComponentsInChildren<Collider>();
        foreach (var item in colliders)
        {
            CheckEnvironment.SetLayer(item.gameObject, SceneLayer.Npc);
            item.isTrigger = true;
        }

        Transform[] objs = MainObject.GetComponentsInChildren<Transform>();
        foreach (var item in objs)
        {
            CheckEnvironment.SetLayer(item.gameObject, SceneLayer.Npc);
        }

        if (CoreModel == null)
        {
            Debug.Log("generate npc model " + modelId + " error");
            yield break;
        }
        CacheTrans = MainObject.transform;

        CoreModel.transform.SetParent(transform);
        CoreModel.transform.localPosition = Vector3.zero;
        CoreModel.transform.localEulerAngles = Vector3.zero;
        CoreModel.transform.localScale = npcTemplate.modelscale * Vector3.one;

        MainObject.transform.position = TerrainWorldManager.RaycastPos(info.pos);
        // nr counts 45-degree steps around the Y axis, so nr 3 faces 135 degrees.
        MainObject.transform.localRotation = Quaternion.Euler(0, 45u * info.nr, 0f);//npc初始化方向
        IsInitial = true;

        ModelReadyInit(false);
        // This runs after the layer loops above and replaces the layer they set on this object and
        // its children.
        MainObject.layer = 21;
        NGUITools.SetChildLayer(MainObject.transform, 21);//修改层级，渲染到头像摄相机
        
        // Fake NPCs get no shadow, attributes, Recipients entry or head label.
        if (!isfake)
        {
            SkillManager.CreateShadow(CoreModel, npcTemplate.radius, (go) => { shadow = go.transform; });
            components.attr = new AttributeInfo(this);
            components.attr.npcTemplate = npcTemplate;
            PlayerManager.Instance.Recipients[IID] = this;

            if (GUIManager.headsDisplay)
            {
                mHeadInfoIndex = GUIManager.headsDisplay.AddHeadInfo(CoreModel, (int)ObType, npcTemplate.name, 0u);
                GUIManager.headsDisplay.UpdateHeadDisplay(this);
                if (!string.IsNullOrEmpty(npcTemplate.achieveName))
                    GUIManager.headsDisplay.UpdateTitles(this, true, npcTemplate.achieveName, true);
            }
        }

        if (info.doAction != null) info.doAction();

        if (isfake) IsFakeNpc = true;//标记是工会成就台中出现的npc


        if (doneaction != null) doneaction(this);

    }

    float timer;
    float updateTick = 0.6f;

    float playfunnyidletmer;
    float playfunnytick = 18f;
    void Update()
    {
        if (IsFakeNpc)
        {
            return;
        }

        //如果超出渲染距离，就把NPC模型关闭
        if (timer < Time.time)
        {
            // Visibility is checked every 0.6 seconds, and the model is hidden while it is more
            // than 10 units from the player's model.
            timer = Time.time + updateTick;
            if (CoreModel != null && PlayController.Instance != null && PlayController.Instance.CoreModel != null)
            {
                if (Vector3.Distance(CoreModel.transform.position, PlayController.Instance.CoreModel.transform.position) > 10)
                {
                    if (CoreModel.activeSelf)
                    {
                        CoreModel.SetActive(false);
                    }
                }
                else
                {
                    if (!CoreModel.activeSelf)
                    {
                        CoreModel.SetActive(true);
                    }
                }
            }
        }
       
        if (playfunnyidletmer <Time.time)
        {
            // The next idle animation comes 18 to 23 seconds later, with a random spread so NPCs
            // drift out of step.
            playfunnyidletmer = Time.time+ playfunnytick + 5f * UnityEngine.Random.value;
            if(AnimState != null && CoreModel.activeSelf)
                AnimState.NpcFunnyIdle();
        }

        //任务限时移除的受伤npc
        if(ctm>0 &&dis_tm>0)
        {
            // For example, with ctm 1000 and dis_tm 30, removal happens once the timer reaches
            // 1030. Zeroing both values afterwards stops the removal from being called again.
            if (dis_tm <= APP.Instance.timer.getTimer() - ctm)
            {
                NpcManager.Instance.RemoveNpc(IID);
                ctm = 0;
                dis_tm = 0;
            }
        }
    }
}
