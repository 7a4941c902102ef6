/*
 * Gathers asset bundles for a build: for each asset the game's data names, it asks MyCopyFile to
 * copy the bundle and every dependency from the platform's AssetBundleManifest into one target
 * directory, for PC, Android or both. Start runs the whole pass in a fixed order. It loads the
 * Normal and UI manifests, loads the database and level config, and reads the fixed-code text
 * file. It then collects per-map monster and NPC ids from the level config and decodes the map
 * files. Last, it walks the database tables, the maps and the remaining monster models. Each name
 * goes through TypeChoose and then Load and LoadDependence. All state is static and shared between
 * these steps, and DisposeAll clears it when the component is destroyed.
 */
using System;
using System.Collections.Generic;
using AssetBundles;
using UnityEngine;
using System.IO;
using Ionic.Zlib;
using System.Text;
using Cross;

public class AnalysisAndClassify : MonoBehaviour
{
    /// <summary>
    /// SetManifest fills these from the streaming-assets bundles, and GetManifest hands them to
    /// LoadDependence. GetManifest never returns the Scene fields; it answers Scene requests with
    /// the Normal manifest.
    /// </summary>
    private static AssetBundleManifest PC_AssetBundleManifest = null; //默认AssetBundleManifest清单
    private static AssetBundleManifest PC_UIAssetbundleManifest = null;//默认UIAssetbundleManifest清单
    private static AssetBundleManifest PC_SceneAssetbundleManifest = null;//默认AssetBundleManifest清单
    private static AssetBundleManifest Andr_AssetBundleManifest = null; //默认AssetBundleManifest清单
    private static AssetBundleManifest Andr_UIAssetbundleManifest = null;//默认UIAssetbundleManifest清单
    private static AssetBundleManifest Andr_SceneAssetbundleManifest = null;//默认AssetBundleManifest清单

    /// <summary>
    /// The bundles that hold the manifests stay loaded so the manifest objects remain usable;
    /// DisposeAll unloads the Normal and UI ones with Unload(true).
    /// </summary>
    private static AssetBundle PC_AssetBundle = null; // 默认AssetBundle
    private static AssetBundle PC_UIAssetbundle = null;//默认UIAssetbundle
    private static AssetBundle PC_SceneAssetbundle = null;//默认AssetBundle
    private static AssetBundle Andr_AssetBundle = null; // 默认AssetBundle
    private static AssetBundle Andr_UIAssetbundle = null;//默认UIAssetbundle
    private static AssetBundle Andr_SceneAssetbundle = null;//默认AssetBundle

    /// <summary>
    /// GetFixationCodeArr fills these from sections of the text file; each list takes the tokens
    /// that follow its own section name. The PC and Android lists hold complete bundle paths that
    /// go to Load unchanged. The other lists hold bare names that TypeChoose turns into paths.
    /// </summary>
    private static List<string> fixationAssetsBundlePC = new List<string>();//固定需要加载的資源 注意文本格式
    private static List<string> fixationAssetsBundleAndroid = new List<string>();//固定需要加载的資源 注意文本格式
    private static List<string> fixationSceneCode = new List<string>();
    private static List<string> fixationCutSceneCode = new List<string>();
    private static List<string> fixationTextureCode = new List<string>();
    private static List<string> fixationTextureUICode = new List<string>();
    private static List<string> fixationParticleCode = new List<string>();
    private static List<string> fixationAudioCode = new List<string>();
    private static List<string> fixationCharacterCode = new List<string>();
    private static List<string> generalData = new List<string>();//shader文件 material文件
    //---------
    private static Dictionary<uint, mapInfo> mapConfig = new Dictionary<uint, mapInfo>();
    /// <summary>
    /// Holds model templates already copied by GetLandSourceData, keyed by model id.
    /// LoadOherMonsterModel skips any template found here, so it must run after GetLandSourceData.
    /// </summary>
    private static Dictionary<int, BaseModelTemplate> MonsterModelDic = new Dictionary<int, BaseModelTemplate>();
    /// <summary>
    /// Per map id, the distinct monster ("mid") and NPC ("nid") ids that GetCounterpartData finds
    /// in the level config; GetLandSourceData copies their models as part of that map.
    /// </summary>
    private static Dictionary<int, List<int>> counterpartMonDic = new Dictionary<int, List<int>>();
    private static Dictionary<int, List<int>> counterpartNPCDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Multicast delegate built by CallBackFun and invoked once at the end of Start. DisposeAll
    /// does not clear it, so handlers added through an earlier instance stay attached.
    /// </summary>
    private static Action callBack;
    /// <summary>
    /// Start finds this in the scene. Every database step below dereferences it without a check, so
    /// a scene with no DataBase component fails at the first of them.
    /// </summary>
    private static DataBase localDatabase;
    /// <summary>
    /// Chooses the suffix TypeChoose appends; Nothing leaves the name without a suffix.
    /// </summary>
    private enum sourceSuffix
    {
        ABSuffix,
        PrefabSuffix,
        Nothing
    }

    /// <summary>
    /// Chooses the AssetBundleManagerNew directory prefix TypeChoose prepends; Nothing leaves the
    /// name as given.
    /// </summary>
    private enum sourceType
    {
        DirScene,
        DirCharacter,
        DirAudio,
        DirParticle,
        DirTexture,
        DirCutscene,
        DirShader,
        Nothing
    }

    /// <summary>
    /// GetCommonSourceData and LoadOherMonsterModel reset this to null at their start; this class
    /// never sets it to anything else.
    /// </summary>
    [HideInInspector]
    public static string copySourcesControl;
    public static AnalysisAndClassify Instance;

    /// <summary>
    /// Instance is assigned in the constructor, so it refers to the most recently constructed
    /// component, even before Awake or Start run.
    /// </summary>
    public AnalysisAndClassify()
    {
        Instance = this;
    }

    void Start()
    {
        // Nothing is collected unless the tool menu enables analysis, and in that case the
        // registered callbacks never run either.
        if (!SourceToolMenu.instance.ifAnalysis) return;
        localDatabase = FindObjectOfType<DataBase>();
        // The manifests must exist before any Load call. Without them LoadDependence logs an error
        // and only the bundle itself is copied, not its dependencies.
        if (SourceToolMenu.instance.PCPlatfor) LoadAssetBundleDependenceQuote(PlatformType.assetbundles);
        if (SourceToolMenu.instance.androidPlatfor) LoadAssetBundleDependenceQuote(PlatformType.assetbundles_android);
        // The order of these calls matters. The level config loaded here feeds GetCounterpartData.
        // The fixed-code lists feed GetCommonSourceData and LoadCutScene. LoadMap fills mapConfig
        // for GetLandSourceData, and GetLandSourceData fills MonsterModelDic before
        // LoadOherMonsterModel reads it.
        InvokeDatabaseFunc();
        GetFixationCodeArr();
        GetCounterpartData();
        LoadMap();
        GetCommonSourceData();
        GetLandSourceData();
        LoadOherMonsterModel();
        // The handlers run only after every collection step has finished.
        if (callBack != null) callBack();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Builds a bundle path from a bare name: first the directory prefix for type1, then the suffix
    /// for type2. For example, TypeChoose("x", sourceType.DirAudio, sourceSuffix.ABSuffix) gives
    /// DirAudio + "x" + ABSuffix. A null or empty name returns null, which Load treats as nothing
    /// to do, so blank database fields are skipped silently.
    /// </summary>
    private static string TypeChoose(string path, sourceType type1 = sourceType.DirCharacter, sourceSuffix type2 = sourceSuffix.ABSuffix)
    {
        if (!string.IsNullOrEmpty(path))
        {
            string result = null;
            switch (type1)
            {
                case sourceType.DirScene:
                    result = AssetBundleManagerNew.DirScene + path;
                    break;
                case sourceType.DirCharacter:
                    result = AssetBundleManagerNew.DirCharacter + path;
                    break;
                case sourceType.DirAudio:
                    result = AssetBundleManagerNew.DirAudio + path;
                    break;
                case sourceType.DirParticle:
                    result = AssetBundleManagerNew.DirParticle + path;
                    break;
                case sourceType.DirTexture:
                    result = AssetBundleManagerNew.DirTexture + path;
                    break;
                case sourceType.DirCutscene:
                    result = AssetBundleManagerNew.DirCutscene + path;
                    break;
                case sourceType.DirShader:
                    result = AssetBundleManagerNew.DirShader + path;
                    break;
                case sourceType.Nothing:
                    result = path;
                    break;
            }

            switch (type2)
            {
                case sourceSuffix.ABSuffix:
                    result += AssetBundleManagerNew.ABSuffix;
                    break;
                case sourceSuffix.PrefabSuffix:
                    result += AssetBundleManagerNew.PrefabSuffix;
                    break;
                case sourceSuffix.Nothing:
                    break;
            }

            return result;
        }

        return null;
    }

    /// <summary>
    /// Loads the database tables and then the level config. Start calls this before
    /// GetCounterpartData, which reads that config.
    /// </summary>
    private static void InvokeDatabaseFunc()
    {
        localDatabase.DoLoadNpc();
        localDatabase.DoLoadMapInfo();
        localDatabase.GetMonsterIndex();
        localDatabase.LoadModel();
        LoadLevelConfig();

    }

    /// <summary>
    /// Handlers accumulate, so registering the same delegate twice runs it twice. Only handlers
    /// added before Start runs are invoked, because Start calls the delegate once.
    /// </summary>
    public void CallBackFun(Action func)
    {
        callBack += func;
    }

    /// <summary>
    /// Maps each section name to the case index used in GetFixationCodeArr; the numbers follow the
    /// order of thArr. It is built on first use and kept afterwards.
    /// </summary>
    private static Dictionary<string, int> fixationKeyIndex;

    /// <summary>
    /// Reads comma-separated tokens. A token equal to one of the ten section names switches the
    /// target list, and each following token goes into that list until the next section name. For
    /// "fixationAudioCode,a,b,generalData,c", fixationAudioCode gets a and b and generalData gets
    /// c. Tokens before the first section name are dropped, and a missing file leaves every list
    /// empty. The lists are appended to, not cleared, so a second read duplicates entries until
    /// DisposeAll.
    /// </summary>
    private static void GetFixationCodeArr()
    {
        string path = Application.dataPath + "/SourceAnalysisTool/fixatianCode.txt";
        if (!File.Exists(path))
        {
            return;
        }
        FileStream fs = new FileStream(path, FileMode.Open);
        StreamReader sr = new StreamReader(fs, Encoding.Default);

        var str = sr.ReadToEnd();
        var thArr = new string[]{
            "fixationAssetsBundlePC","fixationAssetsBundleAndroid", "fixationSceneCode", "fixationCutSceneCode", "fixationTextureCode"
             , "fixationTextureUICode", "fixationParticleCode", "fixationAudioCode", "fixationCharacterCode", "generalData"
        };

        var thVarArr = new List<string>();
        for (var th_i = 0; th_i < thArr.Length; th_i++)
        {
            thVarArr.Add(thArr[th_i]);
        }
        string[] fixationCodes = str.split(",");//以逗号作为分隔符，分隔成多个字符串数组
        string fixationCode = null;
        string dicVar = null;
        for (var i = 0; i < fixationCodes.Length; i++)
        {
            fixationCode = fixationCodes[i];
            // The verbatim string removes the literal text backslash-r-backslash-n. Real line
            // breaks around a token are removed by Trim, which strips only the ends, so a line
            // break inside a token stays. An empty token, such as one after a trailing comma, is
            // stored as an empty string, and TypeChoose or Load later skips it.
            fixationCode = fixationCode.Replace(@"\r\n", string.Empty).Trim();
            if (thVarArr.Contains(fixationCode)) {
                dicVar = fixationCode;
                continue;
            }
            // No section name has been seen yet.
            if (dicVar == null) {
                continue;
            }

            int th_caseVal;
            if (fixationKeyIndex == null) {
                fixationKeyIndex = new Dictionary<string, int>(10) {
                    {"fixationAssetsBundlePC",0}, {"fixationAssetsBundleAndroid", 1}, {"fixationSceneCode", 2}, {"fixationCutSceneCode", 3}, {"fixationTextureCode", 4}
                    , {"fixationTextureUICode", 5}, {"fixationParticleCode", 6}, {"fixationAudioCode", 7}, {"fixationCharacterCode", 8}, {"generalData", 9}
                };
            }
            if (!fixationKeyIndex.TryGetValue(dicVar, out th_caseVal))
                continue;
            switch (th_caseVal)
            {
                case 0:
                    fixationAssetsBundlePC.Add(fixationCode);
                    break;
                case 1:
                    fixationAssetsBundleAndroid.Add(fixationCode);
                    break;
                case 2:
                    fixationSceneCode.Add(fixationCode);
                    break;
                case 3:
                    fixationCutSceneCode.Add(fixationCode);
                    break;
                case 4:
                    fixationTextureCode.Add(fixationCode);
                    break;
                case 5:
                    fixationTextureUICode.Add(fixationCode);
                    break;
                case 6:
                    fixationParticleCode.Add(fixationCode);
                    break;
                case 7:
                    fixationAudioCode.Add(fixationCode);
                    break;
                case 8:
                    fixationCharacterCode.Add(fixationCode);
                    break;
                case 9:
                    generalData.Add(fixationCode);
                    break;
                default:
                    continue;
            }

        }

        sr.Close();
        fs.Close();
    }

    /// <summary>
    /// Walks the database tables and the fixed-code lists, turns each named asset into a bundle
    /// path and copies it with its dependencies for every enabled platform. Character, particle and
    /// audio names use the Normal manifest, and textures and atlases use the UI manifest. Fixed
    /// scene names use the Scene request, which GetManifest answers with the Normal manifest.
    /// </summary>
    private static void GetCommonSourceData()
    {
        copySourcesControl = null;
        // The fixed PC and Android entries go first, each only for its own platform.
        LoadAssetPathFile(); //加载固定的


        for (int i = 0; i < localDatabase.playerAndEquipModels.Length; i++)
        {
            // Each model template contributes two bundles, bundlelName and uiBundleName, both as
            // prefabs under the character directory; mount models below work the same way.
            string path = TypeChoose(localDatabase.playerAndEquipModels[i].bundlelName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
            path = TypeChoose(localDatabase.playerAndEquipModels[i].uiBundleName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
        }


        for (int i = 0; i < localDatabase.mountModels.Length; i++)
        {
            string path = TypeChoose(localDatabase.mountModels[i].bundlelName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
            path = TypeChoose(localDatabase.mountModels[i].uiBundleName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
        }


        // Each data entry of each player skill contributes a particle prefab and an audio bundle;
        // monster skills below are handled the same way.
        for (int i = 0; i < localDatabase.skilldata.skills.Length; i++)
        {
            for (int j = 0; j < localDatabase.skilldata.skills[i].data.Length; j++)
            {
                string path = TypeChoose(localDatabase.skilldata.skills[i].data[j].particleName, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
                Load(path, AssetType.Normal, true);
                path = TypeChoose(localDatabase.skilldata.skills[i].data[j].audioName, sourceType.DirAudio, sourceSuffix.ABSuffix);
                Load(path, AssetType.Normal, true);
            }
        }


        for (int i = 0; i < localDatabase.skilldata.MonsterSkills.Length; i++)
        {
            for (int j = 0; j < localDatabase.skilldata.MonsterSkills[i].data.Length; j++)
            {
                string path = TypeChoose(localDatabase.skilldata.MonsterSkills[i].data[j].particleName, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
                Load(path, AssetType.Normal, true);
                path = TypeChoose(localDatabase.skilldata.MonsterSkills[i].data[j].audioName, sourceType.DirAudio, sourceSuffix.ABSuffix);
                Load(path, AssetType.Normal, true);
            }
        }

        for (int i = 0; i < localDatabase.flySwings.Length; i++)
        {
            string path = TypeChoose(localDatabase.flySwings[i].effectLeftHand, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
            path = TypeChoose(localDatabase.flySwings[i].effectRightHand, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
            path = TypeChoose(localDatabase.flySwings[i].effectFlyUp, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
            path = TypeChoose(localDatabase.flySwings[i].effectFlying, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
            path = TypeChoose(localDatabase.flySwings[i].effectFlyDown, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
            path = TypeChoose(localDatabase.flySwings[i].model, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
        }

        for (int i = 0; i < localDatabase.stateConfigs.Length; i++)
        {
            string path = TypeChoose(localDatabase.stateConfigs[i].effectName1, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
            path = TypeChoose(localDatabase.stateConfigs[i].effectVoice1, sourceType.DirAudio, sourceSuffix.ABSuffix);
            Load(path, AssetType.Normal, true);
        }

        for (int i = 0; i < localDatabase.JumpActions.Length; i++)
        {
            string path = TypeChoose(localDatabase.JumpActions[i].effectname, sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
        }

        // Each atlas is copied in both forms, as prefab and as plain bundle, and resolved through
        // the UI manifest.
        for (int i = 0; i < localDatabase.atlasCtrlConfigs.Length; i++)
        {
            string path = TypeChoose(localDatabase.atlasCtrlConfigs[i].atlasPath, sourceType.DirTexture, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.UI, true);
            path = TypeChoose(localDatabase.atlasCtrlConfigs[i].atlasPath, sourceType.DirTexture, sourceSuffix.ABSuffix);
            Load(path, AssetType.UI, true);
        }

        for (int i = 0; i < localDatabase.GuildDatas.Length; i++)
        {
            string path = TypeChoose(localDatabase.GuildDatas[i].AudioSource, sourceType.DirAudio, sourceSuffix.ABSuffix);
            Load(path, AssetType.Normal, true);

            // Zero means no NPC. A non-zero id must resolve to NPC data and to a model, because
            // both are read without a null check.
            if (localDatabase.GuildDatas[i].ShowNpc != 0)
            {
                var data = localDatabase.GetNpcDataById(localDatabase.GuildDatas[i].ShowNpc);
                var model = localDatabase.GetModle(data.modelId);
                path = TypeChoose(model.bundlelName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                Load(path, AssetType.Normal, true);
                path = TypeChoose(model.uiBundleName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                Load(path, AssetType.Normal, true);
            }
        }


        for (int i = 0; i < fixationSceneCode.Count; i++)
        {
            string path = TypeChoose(fixationSceneCode[i], sourceType.DirScene, sourceSuffix.ABSuffix);
            Load(path, AssetType.Scene, true);
        }

        // Texture and UI texture names are both copied in bundle and prefab form through the UI
        // manifest.
        for (int i = 0; i < fixationTextureCode.Count; i++)
        {
            string path = TypeChoose(fixationTextureCode[i], sourceType.DirTexture, sourceSuffix.ABSuffix);
            Load(path, AssetType.UI, true);
            path = TypeChoose(fixationTextureCode[i], sourceType.DirTexture, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.UI, true);
        }

        for (int i = 0; i < fixationTextureUICode.Count; i++)
        {
            string path = TypeChoose(fixationTextureUICode[i], sourceType.DirTexture, sourceSuffix.ABSuffix);
            Load(path, AssetType.UI, true);
            path = TypeChoose(fixationTextureUICode[i], sourceType.DirTexture, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.UI, true);
        }

        for (int i = 0; i < fixationParticleCode.Count; i++)
        {
            string path = TypeChoose(fixationParticleCode[i], sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
        }

        for (int i = 0; i < fixationAudioCode.Count; i++)
        {
            string path = TypeChoose(fixationAudioCode[i], sourceType.DirAudio, sourceSuffix.ABSuffix);
            Load(path, AssetType.Normal, true);
        }

        for (int i = 0; i < fixationCharacterCode.Count; i++)
        {
            string path = TypeChoose(fixationCharacterCode[i], sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
        }

        // generalData entries are resolved under the particle directory with the prefab suffix,
        // the same as fixationParticleCode.
        for (int i = 0; i < generalData.Count; i++)
        {
            string path = TypeChoose(generalData[i], sourceType.DirParticle, sourceSuffix.PrefabSuffix);
            Load(path, AssetType.Normal, true);
        }
    }

    /// <summary>
    /// Sends the fixed PC and Android entries to Load unchanged, as complete bundle paths.
    /// directExecution is false, so each list is copied only for its own platform.
    /// </summary>
    private static void LoadAssetPathFile()
    {
        if (SourceToolMenu.instance.PCPlatfor)
        {
            for (int i = 0; i < fixationAssetsBundlePC.Count; i++)
            {
                Load(fixationAssetsBundlePC[i], AssetType.Normal, false);
            }
        }

        if (SourceToolMenu.instance.androidPlatfor)
        {
            for (int i = 0; i < fixationAssetsBundleAndroid.Count; i++)
            {
                Load(fixationAssetsBundleAndroid[i], AssetType.Normal, false, PlatformType.assetbundles_android);
            }
        }
    }

    /// <summary>
    /// Decodes into mapConfig each top-level file in the local assets folder whose name contains
    /// "map". The match is case-sensitive and can fall anywhere in the name.
    /// </summary>
    private static void LoadMap()
    {
        if (Directory.Exists(DLManager.LocalAssetsPath))
        {
            DirectoryInfo assetsFolder = new DirectoryInfo(DLManager.LocalAssetsPath);
            foreach (FileInfo file in assetsFolder.GetFiles("*", SearchOption.TopDirectoryOnly))
            {
                string filename = file.Name;
                if (filename.Contains("map"))
                {
                    // Inside LoadMapConfig the bare file name is appended directly to
                    // LocalAssetsPath, so the read path is the file's path only when
                    // LocalAssetsPath ends with a separator.
                    LoadMapConfig(filename);
                }
            }
        }
    }

    /// <summary>
    /// For each database map, copies the scene bundle, the cut scene and sound1. From the decoded
    /// map file it then copies the models, sounds and achievement atlases of the map's NPCs and the
    /// models of its monsters. Finally it copies the models of the monsters and NPCs that the level
    /// config ties to the map. A map with no decoded file still gets its scene, cut scene and
    /// sound, plus its level-config models.
    /// </summary>
    private static void GetLandSourceData()
    {
        string path = null;
        // One list serves as a set of distinct ids, first for the map's NPC ids and then for its
        // monster ids. It is cleared after the monster pass, so each map starts with an empty
        // list.
        List<int> counterpartDic = new List<int>();

        for (int i = 0; i < localDatabase.mapNames.Length; i++)
        {
            // GetMapInfo must return data for every listed map, because its fields are read
            // without a null check.
            MapInfoConfig mapData = localDatabase.GetMapInfo(localDatabase.mapNames[i].id);
            path = TypeChoose(mapData.fileName, sourceType.DirScene, sourceSuffix.ABSuffix);
            Load(path, AssetType.Scene, true);
            LoadCutScene(localDatabase.mapNames[i].id);
            path = TypeChoose(mapData.sound1, sourceType.DirAudio, sourceSuffix.ABSuffix);
            Load(path, AssetType.Normal, true);
            mapInfo tempMapInfo = null;
            // mapConfig is keyed by the index in each map file's header, so a map id with no
            // matching file leaves tempMapInfo null.
            mapConfig.TryGetValue((uint)localDatabase.mapNames[i].id, out tempMapInfo);

            if (tempMapInfo != null)
            {
                for (int j = 0; j < tempMapInfo.Npc.Count; j++)
                {
                    // An NPC placed several times on one map is copied only once.
                    if (!counterpartDic.Contains((int)tempMapInfo.Npc[j].nid))
                    {
                        counterpartDic.Add((int)tempMapInfo.Npc[j].nid);
                    }
                }

                for (int j = 0; j < counterpartDic.Count; j++)
                {
                    // NPC ids with no database entry are skipped.
                    if (localDatabase.GetNpcDataById(counterpartDic[j]) != null)
                    {
                        NpcData npcData = localDatabase.GetNpcDataById(counterpartDic[j]);
                        BaseModelTemplate modelTempalte = localDatabase.GetModle(npcData.modelId);
                        path = TypeChoose(modelTempalte.bundlelName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                        Load(path, AssetType.Normal, true);
                        path = TypeChoose(modelTempalte.uiBundleName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                        Load(path, AssetType.Normal, true);
                        path = TypeChoose(npcData.soundName1, sourceType.DirAudio, sourceSuffix.ABSuffix);
                        Load(path, AssetType.Normal, true);
                        path = TypeChoose(npcData.soundName2, sourceType.DirAudio, sourceSuffix.ABSuffix);
                        Load(path, AssetType.Normal, true);
                        path = TypeChoose(npcData.soundName3, sourceType.DirAudio, sourceSuffix.ABSuffix);
                        Load(path, AssetType.Normal, true);

                        if (!string.IsNullOrEmpty(npcData.achieveName))
                        {
                            // The atlas name is the achievement name plus "_atlas", taken as a
                            // texture prefab but resolved through the Normal manifest, not the UI
                            // one.
                            path = TypeChoose(npcData.achieveName + "_atlas", sourceType.DirTexture, sourceSuffix.PrefabSuffix);
                            Load(path, AssetType.Normal, true);
                        }
                    }
                }


                counterpartDic.Clear();
                for (int j = 0; j < tempMapInfo.MapMons.Count; j++)
                {
                    if (!counterpartDic.Contains((int)tempMapInfo.MapMons[j].mid))
                    {
                        counterpartDic.Add((int)tempMapInfo.MapMons[j].mid);
                    }
                }

                for (int j = 0; j < counterpartDic.Count; j++)
                {
                    if (localDatabase.GetMonster(counterpartDic[j]) != null)
                    {
                        int tempModelID = localDatabase.GetMonster(counterpartDic[j]).modelId;
                        BaseModelTemplate modelTempalte = localDatabase.GetModle(tempModelID);
                        path = TypeChoose(modelTempalte.bundlelName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                        Load(path, AssetType.Normal, true);
                        path = TypeChoose(modelTempalte.uiBundleName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                        Load(path, AssetType.Normal, true);
                        // Recording the template by model id lets LoadOherMonsterModel skip it
                        // later.
                        MonsterModelDic[tempModelID] = modelTempalte;
                    }
                }

                counterpartDic.Clear();
                // These ids come from GetCounterpartData. Monsters found this way are also
                // recorded in MonsterModelDic; the NPC models below are not recorded anywhere.
                if (counterpartMonDic.ContainsKey(localDatabase.mapNames[i].id))
                {
                    int mapID = localDatabase.mapNames[i].id;
                    for (int j = 0; j < counterpartMonDic[mapID].Count; j++)
                    {
                        if (localDatabase.GetMonster(counterpartMonDic[mapID][j]) != null)
                        {
                            int tempModelID = localDatabase.GetMonster(counterpartMonDic[mapID][j]).modelId;
                            BaseModelTemplate modelTempalte = localDatabase.GetModle(tempModelID);
                            path = TypeChoose(modelTempalte.bundlelName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                            Load(path, AssetType.Normal, true);
                            path = TypeChoose(modelTempalte.uiBundleName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                            Load(path, AssetType.Normal, true);
                            MonsterModelDic[tempModelID] = modelTempalte;
                        }
                    }
                }

                if (counterpartNPCDic.ContainsKey(localDatabase.mapNames[i].id))
                {
                    int mapID = localDatabase.mapNames[i].id;
                    for (int j = 0; j < counterpartNPCDic[mapID].Count; j++)
                    {
                        if (localDatabase.GetNpcDataById(counterpartNPCDic[mapID][j]) != null)
                        {
                            NpcData npcData = localDatabase.GetNpcDataById(counterpartNPCDic[mapID][j]);
                            BaseModelTemplate modelTempalte = localDatabase.GetModle(npcData.modelId);
                            path = TypeChoose(modelTempalte.bundlelName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                            Load(path, AssetType.Normal, true);
                            path = TypeChoose(modelTempalte.uiBundleName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                            Load(path, AssetType.Normal, true);
                        }
                    }
                }
            }

        }

    }

    /// <summary>
    /// Only map ids 66, 67 and 795 have cut scenes, and they take the first, second and third
    /// fixationCutSceneCode entries in file order. The list must hold enough entries for each of
    /// these maps that appears, or the index throws ArgumentOutOfRangeException.
    /// </summary>
    private static void LoadCutScene(int mapID)
    {
        string path = null;
        switch (mapID)
        {
            case 66:
                path = TypeChoose(fixationCutSceneCode[0], sourceType.DirCutscene, sourceSuffix.ABSuffix);
                Load(path, AssetType.Normal, true);
                break;
            case 67:
                path = TypeChoose(fixationCutSceneCode[1], sourceType.DirCutscene, sourceSuffix.ABSuffix);
                Load(path, AssetType.Normal, true);
                break;
            case 795:
                path = TypeChoose(fixationCutSceneCode[2], sourceType.DirCutscene, sourceSuffix.ABSuffix);
                Load(path, AssetType.Normal, true);
                break;
        }
    }

    /// <summary>
    /// Copies each monster model template not already handled for some map. The check compares the
    /// template's id with keys that came from monsters' modelId values, so it relies on those being
    /// the same number.
    /// </summary>
    private static void LoadOherMonsterModel()
    {
        copySourcesControl = null;
        BaseModelTemplate modelTempalte = null;
        for (int i = 0; i < localDatabase.monsterModels.Length; i++)
        {
            if (!MonsterModelDic.TryGetValue(localDatabase.monsterModels[i].id, out modelTempalte))
            {
                string path = TypeChoose(localDatabase.monsterModels[i].bundlelName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                Load(path, AssetType.Normal, true);
                path = TypeChoose(localDatabase.monsterModels[i].uiBundleName, sourceType.DirCharacter, sourceSuffix.PrefabSuffix);
                Load(path, AssetType.Normal, true);
            }
        }
    }

    /// <summary>
    /// Copies the bundle through MyCopyFile into "/MY_TargetDirectory" and then copies its manifest
    /// dependencies. With directExecution true it does this for each enabled platform and ignores
    /// platform. With false it acts only for the given platform, and only when that platform is
    /// enabled. A null or empty path does nothing.
    /// </summary>
    private static void Load(string path, AssetType type = AssetType.Normal, bool directExecution = true, PlatformType platform = PlatformType.assetbundles)
    {
        if (string.IsNullOrEmpty(path)) return;

        if (directExecution)
        {
            if (SourceToolMenu.instance.PCPlatfor)
            {
                // The bundle is copied before its dependencies are looked up, so it is copied even
                // when the manifest is missing.
                MyCopyFile.Instance.OrganizeFilePath(path, null, false, PlatformType.assetbundles, "/MY_TargetDirectory");
                LoadDependence(path, type, PlatformType.assetbundles);
            }

            if (SourceToolMenu.instance.androidPlatfor)
            {
                MyCopyFile.Instance.OrganizeFilePath(path, null, false, PlatformType.assetbundles_android, "/MY_TargetDirectory");
                LoadDependence(path, type, PlatformType.assetbundles_android);
            }
        }
        else
        {
            if (SourceToolMenu.instance.PCPlatfor && platform == PlatformType.assetbundles)
            {
                MyCopyFile.Instance.OrganizeFilePath(path, null, false, platform, "/MY_TargetDirectory");
                LoadDependence(path, type, platform);
            }

            if (SourceToolMenu.instance.androidPlatfor && platform == PlatformType.assetbundles_android)
            {
                MyCopyFile.Instance.OrganizeFilePath(path, null, false, platform, "/MY_TargetDirectory");
                LoadDependence(path, type, platform);
            }
        }
    }

    /// <summary>
    /// Lists every direct and indirect dependency of path from the manifest for this asset type and
    /// platform. It then copies each dependency, passing a name derived from path as the second
    /// argument.
    /// </summary>
    private static void LoadDependence(string path, AssetType type = AssetType.Normal, PlatformType platform = PlatformType.assetbundles)
    {
        AssetBundleManifest manifest = GetManifest(type, platform);
        if (manifest == null)
        {
            Debug.LogError("Please initialize AssetBundleManifest by calling AssetBundleManagerNew.Initialize()");
            return;
        }
        string[] dependencies = manifest.GetAllDependencies(path);
        for (int i = 0; i < dependencies.Length; i++)
        {
            // The second argument is the text before the first "." with everything up to and
            // including the first "/" removed; both positions are taken in the full path. For
            // "dir/name.prefab" it is "name", and with no "/" the whole stem is kept. The path
            // must contain a "." and its first "/" must come before it, or Substring throws.
            MyCopyFile.Instance.OrganizeFilePath(dependencies[i], path.Substring(0, path.IndexOf(".")).Substring((path.IndexOf("/") + 1)), false, platform, "/MY_TargetDirectory");
        }
    }

    /// <summary>
    /// Reads the server level config loaded by LoadLevelConfig. For each level with a "map" entry
    /// it takes the id of the first map and collects every "mid" and "nid" value found under that
    /// level into the map's lists. Levels that share a map id merge into one list. If the config
    /// has not been loaded, this does nothing.
    /// </summary>
    public static void GetCounterpartData()
    {
        if (LoadConfigManager.svrLevelConfig._svrConfig != null)
        {
            Variant tempVar = LoadConfigManager.svrLevelConfig._svrConfig;
            foreach (int i in tempVar["lvl"].IntKeys)
            {
                Variant tempLevel = tempVar["lvl"][i];
                if (tempLevel.ContainsKey("map") == true)
                {
                    int mapID = tempVar["lvl"][i]["map"]._arr[0]["id"]._int;
                    if (!counterpartMonDic.ContainsKey(mapID))
                    {
                        counterpartMonDic.Add(mapID, new List<int>());
                    }

                    if (!counterpartNPCDic.ContainsKey(mapID))
                    {
                        counterpartNPCDic.Add(mapID, new List<int>());
                    }

                    // The whole level node is searched, so ids found anywhere under the level
                    // count, not only those under its map entry.
                    RecursionSearch(mapID, tempVar["lvl"][i], "mid", counterpartMonDic);
                    RecursionSearch(mapID, tempVar["lvl"][i], "nid", counterpartNPCDic);
                }
            }
        }
    }

    /// <summary>
    /// Walks the values of a container (array elements, dictionary values). An element that has the key contributes its id, and its
    /// children are not searched. An element without the key is searched recursively. The list for
    /// mapID must already exist in dic.
    /// </summary>
    private static void RecursionSearch(int mapID, Variant vari, string targetType, Dictionary<int, List<int>> dic)
    {
        // Each recursion level has its own try block. An exception stops only the remaining
        // elements of the current container while the outer calls continue, and it is logged
        // together with the map id.
        try
        {
            if (vari != null && vari._dct != null && vari._dct.Count > 0)
            {
                for (int i = 0; i < vari._dct.Count; i++)
                {
                    if (vari._dct[i].ContainsKey(targetType) == true)
                    {
                        // Ids already in the list are skipped, so each id is stored once per map.
                        if (!dic[mapID].Contains(vari._dct[i][targetType]._int))
                        {
                            dic[mapID].Add(vari._dct[i][targetType]._int);
                        }
                    }
                    else
                    {
                        RecursionSearch(mapID, vari._dct[i], targetType, dic);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(mapID);
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Loads the Normal and UI manifests for one platform from fixed files under the streaming
    /// assets folder; no Scene manifest is loaded here.
    /// </summary>
    private static void LoadAssetBundleDependenceQuote(PlatformType type)
    {
        string assetsrt = null;
        string uiassetsrt = null;

        if (type == PlatformType.assetbundles)
        {
            assetsrt = "/assetbundles/assetbundles";
            uiassetsrt = "/assetbundles/assetbundlesui";
        }
        else if (type == PlatformType.assetbundles_android)
        {
            assetsrt = "/assetbundles_android/assetbundles_android";
            uiassetsrt = "/assetbundles_android/assetbundles_androidui";
        }
        SetManifest(assetsrt, AssetType.Normal, type);
        SetManifest(uiassetsrt, AssetType.UI, type);
    }

    /// <summary>
    /// Returns the stored manifest for a platform and asset type; Scene requests get the Normal
    /// manifest. An unknown platform or type returns null, which LoadDependence reports as an
    /// uninitialised manifest.
    /// </summary>
    public static AssetBundleManifest GetManifest(AssetType assettype, PlatformType platformType)
    {
        if (platformType == PlatformType.assetbundles)
        {
            switch (assettype)
            {
                case AssetType.Normal:
                    return PC_AssetBundleManifest;
                case AssetType.UI:
                    return PC_UIAssetbundleManifest;
                case AssetType.Scene:
                    return PC_AssetBundleManifest;
                default:
                    return null;
            }
        }
        else if (platformType == PlatformType.assetbundles_android)
        {
            switch (assettype)
            {
                case AssetType.Normal:
                    return Andr_AssetBundleManifest;
                case AssetType.UI:
                    return Andr_UIAssetbundleManifest;
                case AssetType.Scene:
                    return Andr_AssetBundleManifest;
                default:
                    return null;
            }
        }
        else
        {
            return null; 
        }
    }

    /// <summary>
    /// Loads the bundle at streamingAssetsPath + assetStr, takes its "AssetBundleManifest" asset
    /// and stores both in the fields for that platform and type. An unknown type only logs an
    /// error, and for an unknown platform nothing is stored.
    /// </summary>
    public static void SetManifest(string assetStr, AssetType assettype, PlatformType platformType)
    {
        AssetBundle tempAssetbundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + assetStr);
        AssetBundleManifest tempAssetbundleManifest = (AssetBundleManifest)tempAssetbundle.LoadAsset("AssetBundleManifest");
        if (platformType == PlatformType.assetbundles)
        {
            switch (assettype)
            {
                case AssetType.Normal:
                    PC_AssetBundle = tempAssetbundle;
                    PC_AssetBundleManifest = tempAssetbundleManifest;
                    break;
                case AssetType.UI:
                    PC_UIAssetbundle = tempAssetbundle;
                    PC_UIAssetbundleManifest = tempAssetbundleManifest;
                    break;
                case AssetType.Scene:
                    PC_SceneAssetbundle = tempAssetbundle;
                    PC_SceneAssetbundleManifest = tempAssetbundleManifest;
                    break;
                default:
                    Debug.LogError("没有类型的manifest");
                    break;
            }
        }
        else if (platformType == PlatformType.assetbundles_android)
        {
            switch (assettype)
            {
                case AssetType.Normal:
                    Andr_AssetBundle = tempAssetbundle;
                    Andr_AssetBundleManifest = tempAssetbundleManifest;
                    break;
                case AssetType.UI:
                    Andr_UIAssetbundle = tempAssetbundle;
                    Andr_UIAssetbundleManifest = tempAssetbundleManifest;
                    break;
                case AssetType.Scene:
                    Andr_SceneAssetbundle = tempAssetbundle;
                    Andr_SceneAssetbundleManifest = tempAssetbundleManifest;
                    break;
                default:
                    Debug.LogError("没有类型的manifest");
                    break;
            }
        }
    }

    /// <summary>
    /// Decompresses a zlib map file and reads it in a fixed layout: header, links, NPCs, items,
    /// effects, monsters, then grid cells to the end. The reads carry no offsets, so their order
    /// and each field's type must match the file exactly. For each map index, only the first file
    /// read is kept.
    /// </summary>
    private static void LoadMapConfig(string mapName)
    {
        byte[] pkg = File.ReadAllBytes(DLManager.LocalAssetsPath + mapName);
        // An empty file is logged and skipped; a missing file already throws in File.ReadAllBytes.
        if (pkg.Length == 0)
        {
            Debug.LogError("Can not Load MapConfig!");
            return;
        }
        byte[] data = ZlibStream.UncompressBuffer(pkg);
        var _stream = new NetSocket.MsgStream();

        mapInfo mapdata = new mapInfo();
        // get header info
        ushort tmpMapIdx = 0;
        _stream.Read(data, ref tmpMapIdx);
        // The header index is a ushort widened to uint for the mapConfig key, so keys range from 0
        // to 65535.
        uint m_mapIdx = tmpMapIdx;

        mapParam m_param = new mapParam();
        m_param.id = m_mapIdx;
        _stream.Read(data, ref m_param.tile_size);
        _stream.Read(data, ref m_param.width);
        _stream.Read(data, ref m_param.height);
        _stream.Read(data, ref m_param.tile_set);
        _stream.Read(data, ref m_param.pk);
        _stream.ReadStr(data, ref m_param.name);
        ushort links_count = 0;
        _stream.Read(data, ref links_count);
        m_param.links_count = links_count;

        mapdata.param = m_param;

        int i = 0;
        for (i = 0; i < links_count; i++)
        {
            LinkInfo link = new LinkInfo();
            _stream.Read(data, ref link.goto_pos);
            _stream.Read(data, ref link.x);
            _stream.Read(data, ref link.y);
            _stream.Read(data, ref link.to_x);
            _stream.Read(data, ref link.to_y);
            mapdata.Link.Add(link);
        }

        // get npcs
        ushort nnpc = 0;
        _stream.Read(data, ref nnpc);
        for (i = 0; i < nnpc; i++)
        {
            Map_npcInfo npc = new Map_npcInfo();
            _stream.Read(data, ref npc.nid);
            _stream.Read(data, ref npc.x);
            _stream.Read(data, ref npc.y);
            _stream.Read(data, ref npc.nr);
            mapdata.Npc.Add(npc);
        }

        //readMapItem
        ushort nItems = 0;
        _stream.Read(data, ref nItems);
        for (i = 0; i < nItems; i++)
        {
            MapItemsInfo item = new MapItemsInfo();
            _stream.Read(data, ref item.iid);
            _stream.Read(data, ref item.x);
            _stream.Read(data, ref item.y);
            _stream.Read(data, ref item.r);
            _stream.Read(data, ref item.order);
            _stream.Read(data, ref item.zorder);
            _stream.Read(data, ref item.blendMode);
            mapdata.MapItems.Add(item);
        }

        //readMapEffect
        System.UInt16 nEffects = 0;
        _stream.Read(data, ref nEffects);
        for (i = 0; i < nEffects; i++)
        {
            MapEffectsInfo mEffect = new MapEffectsInfo();
            _stream.Read(data, ref mEffect.x);
            _stream.Read(data, ref mEffect.y);
            _stream.Read(data, ref mEffect.r);
            _stream.Read(data, ref mEffect.order);
            _stream.Read(data, ref mEffect.zorder);
            _stream.Read(data, ref mEffect.blendMode);
            _stream.ReadStr(data, ref mEffect.obj);
            mapdata.MapEffects.Add(mEffect);
        }

        //readMapMonster
        UInt16 nmMonsters = 0;
        _stream.Read(data, ref nmMonsters);
        for (i = 0; i < nmMonsters; i++)
        {
            mapMonsterInfo mmInfo = new mapMonsterInfo();
            _stream.Read(data, ref mmInfo.mid);
            _stream.Read(data, ref mmInfo.x);
            _stream.Read(data, ref mmInfo.y);
            mapdata.MapMons.Add(mmInfo);
        }
        // The remaining bytes are read as 16-bit grid cells, two bytes each; for example, 10 bytes
        // left give 5 cells.
        int left = _stream.GetCanRead(data);
        i = 0;
        while (i < left)
        {
            UInt16 tmp = 0;
            _stream.Read(data, ref tmp);
            mapdata.gridData.Add(tmp);

            i = i + 2;
        }

        // A later file with the same map index is decoded but not stored.
        if (!mapConfig.ContainsKey(m_mapIdx))
        {
            mapConfig.Add(m_mapIdx, mapdata);
        }

        _stream.Dispose();
        _stream = null;
    }

    /// <summary>
    /// Loads the level config that GetCounterpartData reads. An empty file is logged and skipped; a
    /// missing file makes File.ReadAllBytes throw.
    /// </summary>
    private static void LoadLevelConfig()
    {
        byte[] pkg = File.ReadAllBytes(DLManager.LocalAssetsPath + "/config/level.cxml");
        if (pkg.Length == 0)
        {
            Debug.LogError("Can not Load MapConfig!");
            return;
        }
        LoadConfigManager.svrLevelConfig.LoadLevelConfig(pkg);
    }

    /// <summary>
    /// Unloads the Normal and UI manifest bundles together with their loaded objects, then nulls
    /// all six manifest references and clears the fixed lists and dictionaries, so the next run
    /// starts from empty static state. callBack and fixationKeyIndex are left as they are.
    /// </summary>
    private static void DisposeAll()
    {
        if (PC_AssetBundle != null)
            PC_AssetBundle.Unload(true);
        PC_AssetBundle = null;
        PC_AssetBundleManifest = null;
        if (PC_UIAssetbundle != null)
            PC_UIAssetbundle.Unload(true);
        PC_UIAssetbundle = null;
        PC_UIAssetbundleManifest = null;
        PC_SceneAssetbundleManifest = null;

        if (Andr_AssetBundle != null)
            Andr_AssetBundle.Unload(true);
        Andr_AssetBundle = null;
        Andr_AssetBundleManifest = null;
        if (Andr_UIAssetbundle != null)
            Andr_UIAssetbundle.Unload(true);
        Andr_UIAssetbundle = null;
        Andr_UIAssetbundleManifest = null;
        Andr_SceneAssetbundleManifest = null;

        fixationAssetsBundlePC.Clear();
        fixationAssetsBundleAndroid.Clear();
        fixationSceneCode.Clear();
        fixationCutSceneCode.Clear();
        fixationTextureCode.Clear();
        fixationTextureUICode.Clear();
        fixationParticleCode.Clear();
        fixationAudioCode.Clear();
        fixationCharacterCode.Clear();
        generalData.Clear();

        mapConfig.Clear();
        MonsterModelDic.Clear();
        counterpartMonDic.Clear();
        counterpartNPCDic.Clear();
    }

    /// <summary>
    /// The static state outlives this component, so it is cleared here.
    /// </summary>
    void OnDestroy()
    {
        DisposeAll();
    }
}
