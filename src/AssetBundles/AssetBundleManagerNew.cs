using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// Loads the game's asset bundles (models, scenes, UI, textures, particles, cut scenes) from
    /// the local assets folder, else from StreamingAssets, one frame after being asked; keeps each
    /// bundle until a Release* call of its kind. Bundles hold engine art: with the engine stand-in
    /// a missing bundle file reads as an empty bundle, whose assets are blank objects.
    /// </summary>
    public class AssetBundleManagerNew : MonoBehaviour
    {
        public static string AssetBundleDir = AssetBundleManager.ABDir;
        public static string DirScene = "scene/";
        public static string DirCharacter = "character/";
        public static string DirAudio = "audio/";
        public static string DirParticle = "particle/";
        public static string DirTexture = "texture/";
        public static string DirCutscene = "cutscene/";
        public static string DirShader = "shader/";
        public static string DirUI = "ui/";
        public static string ABSuffix = ".unity3d";
        public static string PrefabSuffix = ".prefab.unity3d";
        const string MissAssetsFileName = "MissAssets.txt";

        static Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();
        static Dictionary<string, AssetType> bundleTypes = new Dictionary<string, AssetType>();
        int loading;

        public bool IsDownloading()
        {
            return loading > 0;
        }

        public ABLoadInfo CreatAB(string path, string assetName, bool isAsync, bool instantiate, AssetType type, bool isScene, bool isNGUI)
        {
            return Load(path, assetName, type, instantiate, null);
        }

        public ABLoadInfo CreatScene(string sceneName, bool isAsync)
        {
            return Load(DirScene + sceneName + ABSuffix, null, AssetType.Scene, false, null);
        }

        public ABLoadInfo CreatCutscene(string cutsceneName, bool isAsync, bool isScene, bool instantiate)
        {
            return Load(DirCutscene + cutsceneName + PrefabSuffix, cutsceneName, AssetType.Normal, instantiate, null);
        }

        public ABLoadInfo CreatParticleAB(string particleName, bool isAsync, bool instantiate, bool isNGUI)
        {
            return Load(DirParticle + particleName + PrefabSuffix, particleName, AssetType.Normal, instantiate, null);
        }

        public ABLoadInfo CreatTexture(string textureName, bool isAsync)
        {
            return Load(DirTexture + textureName + ABSuffix, textureName, AssetType.UI, false, null);
        }

        /// <summary>
        /// A screen prefab or an atlas/font prefab, instantiated so the caller can read its components.
        /// </summary>
        public ABLoadInfo CreatUIAB(string uiName, bool isAsync, bool isCache = false)
        {
            return Load(DirUI + uiName + PrefabSuffix, Path.GetFileName(uiName), AssetType.UI, true, null);
        }

        /// <summary>
        /// A model of the model table, in its scene form or, for the screens (isNGUI), its UI form.
        /// </summary>
        public ABLoadInfo CreateModelAB(int modelId, bool isAsync, bool instantiate, bool isCache, bool isNGUI)
        {
            return CreateModelAB(ModelBundleName(modelId, isNGUI), isAsync, instantiate, isCache, isNGUI);
        }

        /// <summary>A model bundle by its name (a part style of an equipment).</summary>
        public ABLoadInfo CreateModelAB(string bundleName, bool isAsync, bool instantiate, bool isCache, bool isNGUI)
        {
            return Load(DirCharacter + bundleName + PrefabSuffix, Path.GetFileName(bundleName), AssetType.Normal, instantiate, null);
        }

        /// <summary>
        /// A model's UI form under parent (a screen's model frame), scaled, then doneAction.
        /// </summary>
        public void CreateUIModelAB(int modelId, Transform parent, bool isAsync = false, bool instantiate = true, int scale = 250, Action doneAction = null)
        {
            string bundleName = ModelBundleName(modelId, true);
            Load(DirCharacter + bundleName + PrefabSuffix, Path.GetFileName(bundleName), AssetType.Normal, true, (info) =>
            {
                GameObject go = info.objInst as GameObject;
                if (go == null || parent == null)
                {
                    return;
                }
                go.transform.parent = parent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one * scale;
                if (doneAction != null)
                {
                    doneAction();
                }
            });
        }

        /// <summary>
        /// The model's bundle: the model table's bundlelName, or uiBundleName for the screens
        /// (DataBase.GetModle); the model id when the table has no such row.
        /// </summary>
        string ModelBundleName(int modelId, bool isNGUI)
        {
            BaseModelTemplate model = SystemManager.database == null ? null : SystemManager.database.GetModle(modelId);
            if (model == null)
            {
                return modelId.ToString();
            }
            string name = isNGUI && !string.IsNullOrEmpty(model.uiBundleName) ? model.uiBundleName : model.bundlelName;
            return string.IsNullOrEmpty(name) ? modelId.ToString() : name;
        }

        ABLoadInfo Load(string path, string assetName, AssetType type, bool instantiate, Action<ABLoadInfo> done)
        {
            ABLoadInfo info = new ABLoadInfo();
            info.path = path;
            loading++;
            StartCoroutine(LoadBundle(info, assetName, type, instantiate, done));
            return info;
        }

        IEnumerator LoadBundle(ABLoadInfo info, string assetName, AssetType type, bool instantiate, Action<ABLoadInfo> done)
        {
            yield return null;
            AssetBundle bundle;
            if (!bundles.TryGetValue(info.path, out bundle))
            {
                string file = Application.persistentDataPath + AssetBundleDir + info.path;
                if (!File.Exists(file))
                {
                    file = Application.streamingAssetsPath + AssetBundleDir + info.path;
                }
                bundle = File.Exists(file) ? AssetBundle.LoadFromFile(file) : new AssetBundle();
                bundle.name = info.path;
                bundles[info.path] = bundle;
                bundleTypes[info.path] = type;
            }
            if (assetName != null)
            {
                UnityEngine.Object asset = bundle.LoadAsset(assetName);
                info.objInst = instantiate && asset is GameObject ? Instantiate(asset) : asset;
                if (info.objInst is GameObject)
                {
                    info.objInst.name = assetName;
                }
            }
            else
            {
                info.objInst = bundle;
            }
            info.IsDone = true;
            loading--;
            if (done != null)
            {
                done(info);
            }
        }

        /// <summary>
        /// Notes an asset that could not be had (missing, or failed to be written) in a list kept
        /// beside the local assets.
        /// </summary>
        public static void WriteMissAseets(string assetName, string reason)
        {
            Mogo.Util.LoggerHelper.Error("miss asset " + assetName + ": " + reason);
            FileApp.AppendTextToFile(UpManager.LocalAssetsPath + MissAssetsFileName, assetName + "," + reason + "\n");
        }

        public static void ReleaseMapRelevantBundle()
        {
            Release(AssetType.Scene);
        }

        public static void ReleaseAllUIAssetbundle()
        {
            Release(AssetType.UI);
        }

        public static void ReleaseAllAssetbundles()
        {
            Release(AssetType.Normal);
        }

        static void Release(AssetType type)
        {
            List<string> paths = new List<string>();
            foreach (KeyValuePair<string, AssetType> kv in bundleTypes)
            {
                if (kv.Value == type)
                {
                    paths.Add(kv.Key);
                }
            }
            for (int i = 0; i < paths.Count; i++)
            {
                bundles[paths[i]].Unload(false);
                bundles.Remove(paths[i]);
                bundleTypes.Remove(paths[i]);
            }
        }
    }
}
