/*
 * Shows items dropped in the world: each drop id is spawned once, from the object cache or an
 * asset bundle, on the terrain under dropItemParent, and is tracked with its DropItemController in
 * _dropItems. While loading, the id is held in _loadingDropIds, so repeated spawn requests for it
 * are ignored until the load ends. Removal goes through each controller's RemoveDropItemFromScene,
 * for one id or for all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
public class DropItemManager : MonoBehaviour
{
    private static DropItemManager _instance;
    [HideInInspector]
    public Dictionary<uint, DropItemController> _dropItems = new Dictionary<uint, DropItemController>();
    /// <summary>
    /// Ids whose object is still loading; together with _dropItems it keeps each drop id to one
    /// object.
    /// </summary>
    private HashSet<uint> _loadingDropIds = new HashSet<uint>();
    public GameObject dropItemParent;
    void Awake()
    {
        _instance = this.GetComponent<DropItemManager>();
    }
    /// <summary>
    /// Lets ids whose load never reached its Remove call be requested again later.
    /// </summary>
    void OnDisable()
    {
        _loadingDropIds.Clear();
    }
    void OnDestroy()
    {
        _instance = null;
    }
    public static DropItemManager Instance
    {
        get { return _instance; }
    }

    public void Spawn(dropItem item)
    {
        StartCoroutine(StartSpawn(item));
    }

    public IEnumerator StartSpawn(dropItem item)
    {
        // A drop id already shown or still loading is ignored, so a repeated spawn message does not
        // duplicate the object.
        if (!_dropItems.ContainsKey(item.dpid) && !_loadingDropIds.Contains(item.dpid))
        {
            _loadingDropIds.Add(item.dpid);
            // Gold drops use one prefab; items, equipment and anything else share the other.
            string dropitem = string.Empty;
            if (item.gold != null)
            {
                dropitem = "rj_diaoluo_qian";
            }
            else if (item.itm != null || item.eqp != null)
            {
                dropitem = "rj_diaoluo_baoguo";
            }
            else
            {
                dropitem = "rj_diaoluo_baoguo";
            }
            // The drop's y coordinate becomes world z; the height of 20 is replaced by the terrain
            // raycast in AddDropObj.
            yield return StartCoroutine(AddDropObj(item, AssetBundleManagerNew.DirCharacter, dropitem, new Vector3(item.x,20, item.y),dropItemParent));
            // Removed even when the load failed, so a later spawn of the same id can try again.
            _loadingDropIds.Remove(item.dpid);
        }
    }

    public IEnumerator AddDropObj(dropItem item, string path, string objname, Vector3 pos, GameObject parent)
    {
        // The prefab name also keys a config entry whose int value is the model id used for the
        // object cache.
        int modelid = LoadConfigManager.clientGeneralConfig.GetCommonConf(objname)._int;
        GameObject obj = GameManager.objectCacheMgr.SpawnByModelID(CacheType.ResName_Model,modelid);
        if (obj == null)
        {
            ABLoadInfo abinfo = GameManager.assetBundleNew.CreatAB(path + objname + AssetBundleManagerNew.PrefabSuffix, objname, false, true, AssetType.Normal, false, false);
            while (!abinfo.IsDone)
            {
                yield return null;
            }
            // A failed load logs and returns without registering, so nothing is added to
            // _dropItems.
            if (abinfo.objInst == null)
            {
                Debug.LogError(" dropitem not exist ");
                yield break;
            }
            obj = abinfo.objInst as GameObject;
        }
        if (obj != null)
        {
            NGUITools.SetLayer(obj, 19);
            // The drop is placed where a ray from height 20 above (x, z) meets the terrain.
            obj.transform.position = TerrainWorldManager.RaycastPos(new Vector3(pos.x, 20, pos.z));
            obj.transform.parent = parent.transform;
            if (!obj.activeSelf) obj.SetActive(true);

            obj.name = "dp_" + item.dpid;

            DropItemController dpc = obj.AddComponent<DropItemController>();
            dpc.dpitem = item;
            dpc.modelId = modelid;
            dpc.UpdateData();
            // StartSpawn's check keeps this Add from seeing an id already present.
            _dropItems.Add(item.dpid, dpc);
        }
    }

    public void RemoveDropobj(uint dpid)
    {

        if(_dropItems.ContainsKey(dpid))
        {
            _dropItems[dpid].RemoveDropItemFromScene();
        }
        // Removing a missing key does nothing, so unknown ids are ignored.
        _dropItems.Remove(dpid);
        
    }


    /// <summary>
    /// Removes every tracked drop from the scene and then empties the map; _loadingDropIds is left
    /// as it is.
    /// </summary>
    public void Dispos()
    {
        Dictionary<uint, DropItemController>.Enumerator etor = _dropItems.GetEnumerator();
        while(etor.MoveNext())
        {
            etor.Current.Value.RemoveDropItemFromScene();
        }
        etor.Dispose();
        _dropItems.Clear();
    }
}
