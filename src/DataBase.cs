/*
 * Parses the game's configuration tables from text assets into typed arrays, then builds the
 * dictionaries and lists that the rest of the game queries. Initial is the entry point: it parses
 * every asset through CsvImporter, then runs a fixed series of Do/Load indexing methods over the
 * resulting arrays. Each table's bytes come from a downloaded copy under DLManager.LocalAssetsPath
 * when one exists, otherwise from streaming assets on non-mobile platforms or from the embedded
 * TextAsset. Getter methods read the indexes and mostly return null on a miss, while a few scan
 * the raw arrays with LINQ. Parsing must finish before any indexing step runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Mogo.Util;
using Ionic.Zlib;

public class DataBase : MonoBehaviour
{
    /// <summary>
    /// When true, ParserTextAsset parses nothing, so the indexing steps in Initial run over
    /// whatever the arrays already hold.
    /// </summary>
    public bool disableCsvImporter = false;

    /// <summary>
    /// Each TextAsset field here is paired with a hidden array that ParserTextAsset fills from it.
    /// The asset's name also selects the override file looked up on disk.
    /// </summary>
    public TextAsset ActiveIconAsset;
    [HideInInspector]
    public ActiveIconData[] ActiveIconDatas;

    public TextAsset FestivalActiveAsset;
    [HideInInspector]
    public FestivalAcitveData[] FestivalActiveDatas;

    public TextAsset NewServerActiveAsset;
    [HideInInspector]
    public NewServerActiveData[] NewServerActiveDatas;
    public TextAsset GuildAsset;
    [HideInInspector]
    public GuildData[] GuildDatas;
    public TextAsset ExpernenceGuildAsset;
    [HideInInspector]
    public GuildData[] ExpernenceGuildDatas;
    public TextAsset OpenSystemAsset;
    [HideInInspector]
    public OpenSystemData[] OpenSystemDatas;
    public TextAsset OpenSystemPageAsset;
    [HideInInspector]
    public OpenSystemPageData[] OpenSystemPageDatas;
    public TextAsset artResAsset;
    [HideInInspector]
    public ArtRes[] artResVector;
    public TextAsset StateAsset;
    [HideInInspector]
    public StateConfig[] stateConfigs;
    public TextAsset PlayerSkillAsset;
    [HideInInspector]
    public SkillTemplate[] PlayerSkillConfigs;
    public TextAsset SkillDamangeShowAsset;
    [HideInInspector]
    public SkillDamageShowConfig[] skilldamagershows;
    public TextAsset JumpActionAsset;
    [HideInInspector]
    public JumpActionConfig[] JumpActions;
    /// <summary>
    /// Supplies the skills and MonsterSkills arrays that DoLoadSkillEffect indexes into
    /// skillEffIndexs and skillEffMonsterIndexs.
    /// </summary>
    public SkillsData skilldata;

    /// <summary>
    ///  dataBase 资源 npc
    /// </summary>
    public TextAsset npcModelAsset;
    [HideInInspector]
    public NpcModel[] npcModels;

    public TextAsset mountModelAsset;
    [HideInInspector]
    public MountModel[] mountModels;

    public TextAsset monsterModelAsset;
    [HideInInspector]
    public MonsterModel[] monsterModels;

    public TextAsset playerAndEquipModelAsset;
    [HideInInspector]
    public PlayerAndEquipModel[] playerAndEquipModels;

    public TextAsset SystemErrorCodeAsset;
    [HideInInspector]
    public SystemErrorCode[] SystemErrorCodes;
    public TextAsset LevelExperienceDataAsset;
    [HideInInspector]
    public LevelExperienceData[] LevelExperienceDatas;

    public TextAsset npcAsset;
    [HideInInspector]
    public NpcData[] npcs;

    /// <summary>
    /// DoLanguagePack merges both packs into LanguagePackValList, and rows from LanguagePackAsset
    /// win over rows from LanguagePackAsset1 on the same group and key.
    /// </summary>
    public TextAsset LanguagePackAsset;
    public TextAsset LanguagePackAsset1;
    [HideInInspector]
    public LanguagePackConfig[] LanguagePacks;
    [HideInInspector]
    public LanguagePackConfig[] LanguagePacks1;

    /// <summary>
    /// Parsed with ParserShieldStrings straight from the embedded bytes, with no override file
    /// checked; DoShield turns the result into listShieldWorlds.
    /// </summary>
    public TextAsset ShieldStringAsset;
    [HideInInspector]
    public string[] ShieldStrings;

    public TextAsset MapNameAsset;
    [HideInInspector]
    public MapInfoConfig[] mapNames;

    public TextAsset monsterAsset;
    [HideInInspector]
    public Monster[] monsters;

    public TextAsset RechargeAsset;
    [HideInInspector]
    public Rechargeinfo[] Recharges;
    public TextAsset RechargeAsset1;
    [HideInInspector]
    public RechargeinfoBag[] Recharges1;

    public TextAsset NameColorAsset;
    [HideInInspector]
    public NameColor[] NameColors;

    public TextAsset ItemTipConfigAsset;
    [HideInInspector]
    public ItemTipConfig[] ItemTipConfigs;

    /// <summary>
    /// The four XML configs are kept as raw bytes rather than parsed. GetXmlDatas only checks for a
    /// downloaded .xml override before falling back to the embedded asset.
    /// </summary>
    public TextAsset generalConfigAsset;
    [HideInInspector]
    public byte[] _generalConfigData;
    public TextAsset activityConfigAsset;
    [HideInInspector]
    public byte[] _activityConfigData;
    public TextAsset aiConfigAsset;
    [HideInInspector]
    public byte[] _aiConfigData;
    public TextAsset clientItemConfigAsset;
    [HideInInspector]
    public byte[] _clientItemConfigData;
    public TextAsset ShakeParamAsset;
    [HideInInspector]
    public ShakeParamConfig[] ShakeParamConfigs;

    public TextAsset CmViewParaAsset;
    [HideInInspector]
    public CameraViewParamConfig[] CmViewParamConfigs;

    public TextAsset AtlasCtrlConfigAsset;
    [HideInInspector]
    public AtlasCtrlConfig[] atlasCtrlConfigs;

    public TextAsset HeadColorAsset;
    [HideInInspector]
    public HeadColorConifg[] headColorConfigs;

    public TextAsset SystemSettingConfigAsset;
    [HideInInspector]
    public SystemSettingConfig[] SystemSettingConfigs;

    public TextAsset SurnameAsset;
    [HideInInspector]
    public SurnameLibrary[] SurnameInfor;

    public TextAsset LoadingTipsAsset;
    [HideInInspector]
    public LoadingTips[] LoadingTips;

    public TextAsset BossLockCameraAsset; //monster lock
    [HideInInspector]
    public LockBossCameraConfig[] LockBossCameraConfigs;


    public TextAsset mapcacheAsset;
    [HideInInspector]
    public MapCacheConfig[] mapcacheArray;

    public TextAsset mapsafetyzoneasset;
    [HideInInspector]
    public MapSafetyZoneConfig[] mapsafetyzxones;

    public TextAsset ElfSpeakTipsAsset;
    [HideInInspector]
    public LoadingTips[] ElfSpeakTips;

    public TextAsset MonsterSpeakTipsAsset;
    [HideInInspector]
    public MonstertalksTips[] BossSpeakTips;

    /// <summary>
    /// questioinsA and questioinsB feed questioinsAPack and questioinsBPack respectively through
    /// DoLoadQuestion.
    /// </summary>
    public TextAsset questioinsA;
    public TextAsset questioinsB;
    [HideInInspector]
    public Questions[] questioinsAs;//主角向NPC才问的答案'
    [HideInInspector]
    public Questions[] questioinsBs; //NPC向主角才问的答案'

    public TextAsset talkwordsAsset;
    [HideInInspector]
    public TalkWordsConfig[] talkwords;

    public TextAsset flyswingconfigAsset;
    [HideInInspector]
    public FlySwingConfig[] flySwings;

    public TextAsset flyPositionConfigAsset;
    [HideInInspector]
    public FlyPositionConfig[] flypositions;
    public TextAsset LevelEnterTipsConfigAsset;
    [HideInInspector]
    public LevelEnterTipsConfig[] LevelEnterTips;

    public TextAsset SpecialCopyEnterGuideAsset;
    [HideInInspector]
    public SpecialCopyEnterGuideConfig[] SpecialCopyEnterGuides;

    public TextAsset IntroduceAsset;//系统简介
    [HideInInspector]
    public Introducedatas[] SysIntroducedatas;

    public TextAsset speciaMission;//特殊任务
    [HideInInspector]
    public SpecialMissionData[] SpecialMissionDatas;

    public TextAsset language;

    [HideInInspector]
    public LanguageData[] languageDatas;

    public bool loadDataBaseFromStreamingAsset = false;
    /// <summary>
    /// Set by Initial so that later plain calls return early; only a forTest call rebuilds.
    /// </summary>
    bool isInitialed;

    /// <summary>
    /// Keyed by ArtRes.matName; when names repeat, the last row in the table wins.
    /// </summary>
    public readonly Dictionary<string, ArtRes> artResIndexs = new Dictionary<string, ArtRes>();
    /// <summary>
    /// AI状态机
    /// </summary>
    public Dictionary<int, Dictionary<int, StateConfig>> StatesDic = new Dictionary<int, Dictionary<int, StateConfig>>();
    /// <summary>
    /// Holds the first row for each positive skillID. playerFightSkill keeps the last row instead,
    /// so the two can differ when ids repeat.
    /// </summary>
    public readonly Dictionary<int, SkillTemplate> skillInfoIndexs = new Dictionary<int, SkillTemplate>();
    public Dictionary<int, SkillTemplate> playerFightSkill = new Dictionary<int, SkillTemplate>();
    public Dictionary<int, SkillDamageShowConfig> skilldamageshowDict = new Dictionary<int, SkillDamageShowConfig>();
    public Dictionary<int, List<JumpActionConfig>> JumpActionDic = new Dictionary<int, List<JumpActionConfig>>();
    /// <summary>
    /// Built from skilldata.skills, while skillEffMonsterIndexs is built from
    /// skilldata.MonsterSkills. In both, the first entry per id wins and id 0 is skipped.
    /// </summary>
    public readonly Dictionary<int, Skill> skillEffIndexs = new Dictionary<int, Skill>();
    public readonly Dictionary<int, Skill> skillEffMonsterIndexs = new Dictionary<int, Skill>();

    /// <summary>
    /// Monster, NPC, mount and player/equip models share this single id space. LoadModel fills them
    /// in that order, so a later table overwrites an earlier one on a shared id.
    /// </summary>
    public Dictionary<int, BaseModelTemplate> modelIndexs = new Dictionary<int, BaseModelTemplate>();
    public Dictionary<int, PlayerAndEquipModel> playermodelIndex = new Dictionary<int, PlayerAndEquipModel>();
    public readonly Dictionary<int, NpcData> npcIndexs = new Dictionary<int, NpcData>();
    public readonly Dictionary<int, SystemErrorCode> SystemErrorCodeIndexs = new Dictionary<int, SystemErrorCode>();
    public readonly Dictionary<int, LevelExperienceData> LevelExperienceDataIndexs = new Dictionary<int, LevelExperienceData>();

    /// <summary>
    /// Maps a pack group (LanguagePackConfig.id) to that group's key-to-text table.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> LanguagePackValList = new Dictionary<string, Dictionary<string, string>>();
    /// <summary>
    /// Holds lowercased shield words with duplicates removed, in the order of each word's last
    /// occurrence in ShieldStrings.
    /// </summary>
    [HideInInspector]
    public List<string> listShieldWorlds = new List<string>();
    public Dictionary<int, MapInfoConfig> mapNameList = new Dictionary<int, MapInfoConfig>();
    public readonly Dictionary<int, Monster> monsterIndexs = new Dictionary<int, Monster>();

    public Dictionary<int, ShakeParamConfig> shakeParamConfigList = new Dictionary<int, ShakeParamConfig>();
    public Dictionary<int, CameraViewParamConfig> cmViewParamCongfiglist = new Dictionary<int, CameraViewParamConfig>();

    [HideInInspector]
    public List<string> Surname_surname_list = new List<string>();
    [HideInInspector]
    public List<string> Surname_boyname_List = new List<string>();
    [HideInInspector]
    public List<string> Surname_girlname_List = new List<string>();

    /// <summary>
    /// Maps a map id to its cache rows, kept in table order.
    /// </summary>
    public Dictionary<int, List<MapCacheConfig>> mapcacheDict = new Dictionary<int, List<MapCacheConfig>>();

    /// <summary>
    /// Maps a map id to its safety-zone points, kept in table order.
    /// </summary>
    public Dictionary<int, List<Vector2>> mapsafetyzoneDict = new Dictionary<int, List<Vector2>>();
    public Dictionary<int, Questions> questioinsAPack = new Dictionary<int, Questions>();
    public Dictionary<int, Questions> questioinsBPack = new Dictionary<int, Questions>();

    public Dictionary<string, TalkWordsConfig> talkwordsDict = new Dictionary<string, TalkWordsConfig>();
    /// <summary>
    /// Keyed by the string carr + "_" + sex, for example "2_1".
    /// </summary>
    public Dictionary<string, FlySwingConfig> FlySwingDict = new Dictionary<string, FlySwingConfig>();
    public Dictionary<int, FlyPositionConfig> flypositionDic = new Dictionary<int, FlyPositionConfig>();

    public Dictionary<int, LevelEnterTipsConfig> levelEnterTipsDic = new Dictionary<int, LevelEnterTipsConfig>();

    public Dictionary<int, SpecialCopyEnterGuideConfig> SpecialCopyEnterGuideDic = new Dictionary<int, SpecialCopyEnterGuideConfig>();

    /// <summary>
    /// Keyed by Features + "_" + FeaturesType, rebuilt by GetLanguageData.
    /// </summary>
    public Dictionary<string, LanguageData> languageDataDict = new Dictionary<string, LanguageData>();

    #region 获取数据接口
    
    /// <summary>
    /// Reads the same dictionary as GetNpcDataById, but logs an error before returning null on a
    /// miss.
    /// </summary>
    public NpcData GetNpcDataByType(int type)
    {
        NpcData npcData = null;
        if (!npcIndexs.TryGetValue(type, out npcData))
            Debug.LogError("cannot find npcId config: " + type);
        return npcData;
    }

    /// <summary>
    /// Looks up the combined model index. Returns null for unknown ids and for id 0, which
    /// LoadModel never stores.
    /// </summary>
    [DoNotToLua]
    public BaseModelTemplate GetModle(int modelId)
    {
        if (modelIndexs.ContainsKey(modelId) == false)
        {
            // directed to null model  
            return null;
        }
        return modelIndexs[modelId];
    }

    /// <summary>
    /// Covers only the player/equip table, so monster, NPC and mount ids return null here even
    /// though GetModle finds them.
    /// </summary>
    [DoNotToLua]
    public PlayerAndEquipModel GetPlayerModel(int modelId)
    {
        if (playermodelIndex.ContainsKey(modelId) == false)
        {
            // directed to null model  
            return null;
        }
        return playermodelIndex[modelId];
    }

    /// <summary>
    /// Built by LoadModel, so this only works after LoadModel has run. Unknown ids and key 0 get
    /// the fixed placeholder text.
    /// </summary>
    [DoNotToLua]
    public string GetSystemErrorMsg(int id)
    {
        if (SystemErrorCodeIndexs.ContainsKey(id) == false)
        {
            return "???????";
        }
        return SystemErrorCodeIndexs[id].val;
    }

    /// <summary>
    /// Re-parses the arrays without rebuilding the indexes, so the dictionaries keep the old rows
    /// until their Do/Load methods run again.
    /// </summary>
    public void ParserTextAssetHook()
    {
        ParserTextAsset();
    }
    /// <summary>
    /// Every asset field must be assigned, because GetDataBaseBytes reads textAsset.name before it
    /// looks at anything else.
    /// </summary>
    private void ParserTextAsset()
    {
        if (!disableCsvImporter)
        {
            // Each line reads the bytes (an override file first) and parses them into a fresh
            // array that replaces the previous one.
            NewServerActiveDatas = CsvImporter.Parser<NewServerActiveData>(GetDataBaseBytes(NewServerActiveAsset));
            FestivalActiveDatas = CsvImporter.Parser<FestivalAcitveData>(GetDataBaseBytes(FestivalActiveAsset));
            SpecialMissionDatas = CsvImporter.Parser<SpecialMissionData>(GetDataBaseBytes(speciaMission));
            ActiveIconDatas = CsvImporter.Parser<ActiveIconData>(GetDataBaseBytes(ActiveIconAsset));
            GuildDatas = CsvImporter.Parser<GuildData>(GetDataBaseBytes(GuildAsset));
            ExpernenceGuildDatas = CsvImporter.Parser<GuildData>(GetDataBaseBytes(ExpernenceGuildAsset));
            OpenSystemDatas = CsvImporter.Parser<OpenSystemData>(GetDataBaseBytes(OpenSystemAsset));
            OpenSystemPageDatas = CsvImporter.Parser<OpenSystemPageData>(GetDataBaseBytes(OpenSystemPageAsset));
            artResVector = CsvImporter.Parser<ArtRes>(GetDataBaseBytes(artResAsset));
            stateConfigs = CsvImporter.Parser<StateConfig>(GetDataBaseBytes(StateAsset));
            npcModels = CsvImporter.Parser<NpcModel>(GetDataBaseBytes(npcModelAsset));
            mountModels = CsvImporter.Parser<MountModel>(GetDataBaseBytes(mountModelAsset));
            monsterModels = CsvImporter.Parser<MonsterModel>(GetDataBaseBytes(monsterModelAsset));
            monsters = CsvImporter.Parser<Monster>(GetDataBaseBytes(monsterAsset));
            Recharges = CsvImporter.Parser<Rechargeinfo>(GetDataBaseBytes(RechargeAsset));
            Recharges1 = CsvImporter.Parser<RechargeinfoBag>(GetDataBaseBytes(RechargeAsset1));
            playerAndEquipModels = CsvImporter.Parser<PlayerAndEquipModel>(GetDataBaseBytes(playerAndEquipModelAsset));
            SystemErrorCodes = CsvImporter.Parser<SystemErrorCode>(GetDataBaseBytes(SystemErrorCodeAsset));
            LevelExperienceDatas = CsvImporter.Parser<LevelExperienceData>(GetDataBaseBytes(LevelExperienceDataAsset));
            PlayerSkillConfigs = CsvImporter.Parser<SkillTemplate>(GetDataBaseBytes(PlayerSkillAsset));
            skilldamagershows = CsvImporter.Parser<SkillDamageShowConfig>(GetDataBaseBytes(SkillDamangeShowAsset));
            JumpActions = CsvImporter.Parser<JumpActionConfig>(GetDataBaseBytes(JumpActionAsset));
            mapNames = CsvImporter.Parser<MapInfoConfig>(GetDataBaseBytes(MapNameAsset));
            NameColors = CsvImporter.Parser<NameColor>(GetDataBaseBytes(NameColorAsset));
            ItemTipConfigs = CsvImporter.Parser<ItemTipConfig>(GetDataBaseBytes(ItemTipConfigAsset));
            LanguagePacks = CsvImporter.Parser<LanguagePackConfig>(GetDataBaseBytes(LanguagePackAsset));
            LanguagePacks1 = CsvImporter.Parser<LanguagePackConfig>(GetDataBaseBytes(LanguagePackAsset1));
            npcs = CsvImporter.Parser<NpcData>(GetDataBaseBytes(npcAsset));
            ShakeParamConfigs = CsvImporter.Parser<ShakeParamConfig>(GetDataBaseBytes(ShakeParamAsset));
            CmViewParamConfigs = CsvImporter.Parser<CameraViewParamConfig>(GetDataBaseBytes(CmViewParaAsset));
            atlasCtrlConfigs = CsvImporter.Parser<AtlasCtrlConfig>(GetDataBaseBytes(AtlasCtrlConfigAsset));
            headColorConfigs = CsvImporter.Parser<HeadColorConifg>(GetDataBaseBytes(HeadColorAsset));
            SysIntroducedatas = CsvImporter.Parser<Introducedatas>(GetDataBaseBytes(IntroduceAsset));
            SystemSettingConfigs = CsvImporter.Parser<SystemSettingConfig>(GetDataBaseBytes(SystemSettingConfigAsset));
            _generalConfigData = GetXmlDatas(generalConfigAsset);
            _activityConfigData = GetXmlDatas(activityConfigAsset);
            _aiConfigData = GetXmlDatas(aiConfigAsset);
            _clientItemConfigData = GetXmlDatas(clientItemConfigAsset);
            // Unlike the other tables, this reads the embedded bytes directly and ignores any
            // downloaded or streaming-assets copy.
            ShieldStrings = CsvImporter.ParserShieldStrings(ShieldStringAsset.bytes);
            SurnameInfor = CsvImporter.Parser<SurnameLibrary>(GetDataBaseBytes(SurnameAsset));
            LoadingTips = CsvImporter.Parser<LoadingTips>(GetDataBaseBytes(LoadingTipsAsset));
            LockBossCameraConfigs = CsvImporter.Parser<LockBossCameraConfig>(GetDataBaseBytes(BossLockCameraAsset));
            mapcacheArray = CsvImporter.Parser<MapCacheConfig>(GetDataBaseBytes(mapcacheAsset));
            mapsafetyzxones = CsvImporter.Parser<MapSafetyZoneConfig>(GetDataBaseBytes(mapsafetyzoneasset));
            ElfSpeakTips = CsvImporter.Parser<LoadingTips>(GetDataBaseBytes(ElfSpeakTipsAsset));
            BossSpeakTips = CsvImporter.Parser<MonstertalksTips>(GetDataBaseBytes(MonsterSpeakTipsAsset));
            questioinsAs = CsvImporter.Parser<Questions>(GetDataBaseBytes(questioinsA));
            questioinsBs = CsvImporter.Parser<Questions>(GetDataBaseBytes(questioinsB));
            talkwords = CsvImporter.Parser<TalkWordsConfig>(GetDataBaseBytes(talkwordsAsset));
            flySwings = CsvImporter.Parser<FlySwingConfig>(GetDataBaseBytes(flyswingconfigAsset));
            flypositions = CsvImporter.Parser<FlyPositionConfig>(GetDataBaseBytes(flyPositionConfigAsset));
            LevelEnterTips = CsvImporter.Parser<LevelEnterTipsConfig>(GetDataBaseBytes(LevelEnterTipsConfigAsset));
            SpecialCopyEnterGuides = CsvImporter.Parser<SpecialCopyEnterGuideConfig>(GetDataBaseBytes(SpecialCopyEnterGuideAsset));
        }
    }

    /// <summary>
    /// Lookup order is: LocalAssetsPath + "DataBase/" + name + ".txt" if that file exists;
    /// otherwise, off mobile, the same name under streamingAssetsPath; otherwise, on mobile, the
    /// embedded bytes. For an asset named npc, the first path is LocalAssetsPath +
    /// "DataBase/npc.txt". LocalAssetsPath is concatenated directly, so it must end in a separator.
    /// Off mobile, the streaming file must exist or ReadAllBytes throws.
    /// </summary>
    private byte[] GetDataBaseBytes(TextAsset textAsset)
    {
        if (File.Exists(DLManager.LocalAssetsPath + "DataBase/" + textAsset.name + ".txt"))
        {
            return File.ReadAllBytes(DLManager.LocalAssetsPath + "DataBase/" + textAsset.name + ".txt");
        }
        else
        {
            // Off mobile, the streaming-assets copy is read even when the embedded asset holds
            // data, so editing that file changes desktop and editor builds.
            if (!Application.isMobilePlatform)
            {
                return File.ReadAllBytes(Application.streamingAssetsPath + "/DataBase/" + textAsset.name + ".txt");
            }
            else
            {
                return textAsset.bytes;
            }
        }
    }
    /// <summary>
    /// Checks a downloaded .xml override and otherwise returns the embedded bytes, with no
    /// streaming-assets step.
    /// </summary>
    private byte[] GetXmlDatas(TextAsset textAsset)
    {
        if (File.Exists(DLManager.LocalAssetsPath + "DataBase/" + textAsset.name + ".xml"))
        {
            return File.ReadAllBytes(DLManager.LocalAssetsPath + "DataBase/" + textAsset.name + ".xml");
        }
        else
        {
            return textAsset.bytes;
        }
    }

    /// <summary>
    /// Rebuilds languageDataDict from languageDatas; a later row with the same combined key
    /// overwrites an earlier one.
    /// </summary>
    [DoNotToLua]
    public void GetLanguageData()
    {
        languageDataDict.Clear();
        for (int i = 0; i < languageDatas.Length; i++)
        {
            // For example, Features "Bag" and FeaturesType "Title" give the key "Bag_Title", the
            // same key GetLanguageText builds.
            string key = languageDatas[i].Features + "_" + languageDatas[i].FeaturesType;
            languageDataDict[key] = languageDatas[i];
        }
    }

    /// <summary>
    /// Logs the combined key and returns an empty string when it is missing, so callers never get
    /// null.
    /// </summary>
    public string GetLanguageText(string Features_, string featuresType_)
    {
        string key = Features_ + "_" + featuresType_;
        if (languageDataDict.ContainsKey(key))
        {
            return languageDataDict[key].Text;
        }
        else
        {
            Debug.LogError("多语言配置错误 " + key);
            return string.Empty;
        }
    }
    #region keyIsMatNameforArtRes
    /// <summary>
    /// Returns null for an unknown material name.
    /// </summary>
    [DoNotToLua]
    public ArtRes GetArtRes(string name)
    {
        ArtRes result;
        return artResIndexs.TryGetValue(name, out result) ? result : null;
    }
    #endregion

    #region skillInfo
    /// <summary>
    /// Reads skillInfoIndexs, which holds the first row per skillID, not the last.
    /// </summary>
    [DoNotToLua]
    public SkillTemplate GetSkill(int id)
    {
        SkillTemplate skill = null;
        if (skillInfoIndexs.TryGetValue(id, out skill))
            return skill;
        return null;
    }

    /// <summary>
    /// First maps a skill id to its template, then tries the template's resourceId as the effect
    /// id, then the skill id itself. For example, skill 1001 with resourceId 2001 returns effect
    /// 2001 if it exists, otherwise effect 1001. A resourceId of 0 falls straight through to the
    /// skill id. Returns null if the skill id is not in playerFightSkill.
    /// </summary>
    [DoNotToLua]
    public Skill GetPlayerRealSkillEffBySkillid(int id)
    {
        SkillTemplate skill = GetPlayerSkill(id);
        if (skill == null)
            return null;
        Skill s = GetPlayerSkillEff(skill.resourceId);
        if (s != null)
            return s;
        return GetPlayerSkillEff(id);
    }

    /// <summary>
    /// A miss only writes a plain Debug.Log line, not an error, and returns null.
    /// </summary>
    [DoNotToLua]
    public SkillTemplate GetPlayerSkill(int id)
    {
        SkillTemplate skill = null;
        if (playerFightSkill.TryGetValue(id, out skill))
        {
            return skill;
        }
        Debug.Log(id + "is not skillInfo exist");
        return null;
    }
    #endregion

    #region skillEffect
    /// <summary>
    /// The monster table is checked before the player table, so a monster effect shadows a player
    /// effect with the same id.
    /// </summary>
    [DoNotToLua]
    public Skill GetSkillEff(int resourceId)
    {
        Skill s = null;
        if (skillEffMonsterIndexs.TryGetValue(resourceId, out s))
            return s;
        else if (skillEffIndexs.TryGetValue(resourceId, out s))
            return s;
        return null;
    }

    /// <summary>
    /// Id 0 means no effect. A miss in the monster table falls back to the player table through
    /// GetPlayerSkillEff.
    /// </summary>
    [DoNotToLua]
    public Skill GetMonsterSkillEff(int id)
    {
        if (id == 0) 
        {
            return null;
        }
        Skill s = null;
        if (skillEffMonsterIndexs.TryGetValue(id, out s))
        {
            return s;
        }
        else
        {
            return GetPlayerSkillEff(id); 
        }
    }

    /// <summary>
    /// Id 0 means no effect. Only skillEffIndexs is searched.
    /// </summary>
    public Skill GetPlayerSkillEff(int id)
    {
        if (id == 0)
        {
            return null;
        }
        Skill s = null;
        if (skillEffIndexs.TryGetValue(id, out s))
        {
            return s;
        }
        return null;
    }

    /// <summary>
    /// 获取技能伤害飘字配置
    /// </summary>
    /// <param name="skid">技能ID</param>
    /// <returns>飘字配置</returns>
    [DoNotToLua]
    public SkillDamageShowConfig GetSkillDamageShowConfig(int skid)
    {
        // Zero is treated as no skill. DoLoadDamageShowConfig does not filter skillId 0, but such
        // a row is unreachable here.
        if (skid == 0)
        {
            return null;
        }

        if (skilldamageshowDict.ContainsKey(skid))
        {
            return skilldamageshowDict[skid];
        }

        return null;
    }

    #endregion

    #region new for mapinfo

    /// <summary>
    /// Returns the last row loaded for that map id, or null.
    /// </summary>
    public MapInfoConfig GetMapInfo(int id)
    {
        MapInfoConfig info = null;
        if (mapNameList.TryGetValue(id, out info))
        {
            return info;
        }
        return null;
    }

    #endregion new for mapinfo

    #region getShakeparam
    /// <summary>
    /// Keyed by ShakeLevel rather than a row id.
    /// </summary>
    public ShakeParamConfig GetShakeParam(int id)
    {
        ShakeParamConfig shakeParam = null;
        if (shakeParamConfigList.TryGetValue(id, out shakeParam))
        {
            return shakeParam;
        }
        return null;
    }
    #endregion

    /// <summary>
    /// Scans Recharges linearly and returns the first row whose id matches, or null. The other
    /// recharge getters below work the same way on their own table and field.
    /// </summary>
    [DoNotToLua]
    public Rechargeinfo GetRechargeIndex(int id)
    {
        return Recharges.FirstOrDefault(obj => obj.id == id);
    }

    /// <summary>
    /// Searches the bag table by its gid string; the first exact match wins.
    /// </summary>
    [DoNotToLua]
    public RechargeinfoBag GetRechargeBagGoogleid(string gid)
    {
        return Recharges1.FirstOrDefault(obj => obj.gid == gid);
    }

    [DoNotToLua]
    public RechargeinfoBag GetRechargeBagIndex(int id)
    {
        return Recharges1.FirstOrDefault(obj => obj.id == id);
    }

    [DoNotToLua]
    public Rechargeinfo GetRechargeGoogleid(string gid)
    {
        return Recharges.FirstOrDefault(obj => obj.gid == gid);
    }

    #region cameravoew
    /// <summary>
    /// Keyed by CameraMoveID.
    /// </summary>
    [DoNotToLua]
    public CameraViewParamConfig GetCameraViewParam(int id)
    {
        CameraViewParamConfig cmParamConfig = null;
        if (cmViewParamCongfiglist.TryGetValue(id, out cmParamConfig))
        {
            return cmParamConfig;
        }
        return null;
    }
    #endregion


    #region atlasconfig
    /// <summary>
    /// Linear scan that returns the first row whose atlasName matches exactly, or null.
    /// </summary>
    [DoNotToLua]
    public AtlasCtrlConfig GetAtlasConfig(string atlasName)
    {
        return atlasCtrlConfigs.FirstOrDefault((AtlasCtrlConfig obj) => obj.atlasName == atlasName);
    }
    #endregion

    /// <summary>
    /// Returns the last row in table order for this job whose ColorKindID is at or below colorid.
    /// For example, with rows for job 1 ordered 0, 3, 6 and colorid 4, rows 0 and 3 match and row 3
    /// is returned. This gives the nearest lower kind only if each job's rows are ordered by
    /// ascending ColorKindID.
    /// </summary>
    [DoNotToLua]
    public HeadColorConifg GetHeadColor(int job, int colorid)  //id 仅仅开始颜色id
    {
        return headColorConfigs.LastOrDefault(obj => obj.JobId == job && obj.ColorKindID <= colorid);
    }

    /// <summary>
    /// Reads monsterIndexs, which is only filled by GetMonsterIndex at the end of Initial.
    /// </summary>
    [DoNotToLua]
    public Monster GetMonster(int id)
    {
        Monster monster;
        if (monsterIndexs.TryGetValue(id, out monster))
        {
            return monster;
        }
        return null;
    }
    /// <summary>
    /// Null input is treated as empty. Each shield word is applied in list order, so a later word
    /// sees text that earlier words have already masked.
    /// </summary>
    [DoNotToLua]
    public string ShieldString(string words)
    {
        if (words == null)
        {
            words = string.Empty;
        }
        string word = null;
        if (listShieldWorlds != null)
        {
            for (int i = 0; i < listShieldWorlds.Count; i++)
            {
                if (listShieldWorlds[i].Contains("/n"))
                    listShieldWorlds[i].Replace("/n", string.Empty);
                if (listShieldWorlds[i].Contains("/r"))
                    listShieldWorlds[i].Replace("/r", string.Empty);
                word = listShieldWorlds[i];
                if (!word.IsNullOrEmpty())
                {
                    if (words.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0
                            || words.Contains(word))
                    {
                        // Regex.Escape makes the word match literally, and IgnoreCase mirrors the
                        // case-insensitive check above. Every match becomes a single asterisk
                        // whatever its length, so the word "bad" turns "Bad BAD" into "* *".
                        words = Regex.Replace(words, Regex.Escape(word), "*", RegexOptions.IgnoreCase);
                    }
                }

            }
        }
        return words;
    }

    /// <summary>
    /// index is a row position in NameColors, not an id column. Out-of-range values return an empty
    /// string.
    /// </summary>
    [DoNotToLua]
    public string GetNameColor(int index)
    {
        if (index < 0 || index >= NameColors.Length)
        {
            return string.Empty;
        }
        return NameColors[index].color;

    }

    /// <summary>
    /// Rebuilds the model indexes, and also the system error code and level experience indexes,
    /// which is why GetSystemErrorMsg depends on this method having run.
    /// </summary>
    public void LoadModel()
    {
        modelIndexs.Clear();
        playermodelIndex.Clear();
        int length = monsterModels.Length;
        for (int i = 0; i < length; ++i)
        {
            MonsterModel model = monsterModels[i];
            // Id 0 rows are skipped in every table here, so GetModle(0) always returns null.
            if (model.id == 0)
            {
                continue;
            }
            modelIndexs[model.id] = model;
        }
        length = npcModels.Length;
        for (int i = 0; i < length; ++i)
        {
            NpcModel model = npcModels[i];
            if (model.id == 0)
            {
                continue;
            }
            modelIndexs[model.id] = model;
        }
        length = mountModels.Length;
        for (int i = 0; i < length; ++i)
        {
            MountModel model = mountModels[i];
            if (model.id == 0)
            {
                continue;
            }
            modelIndexs[model.id] = model;
        }
        length = playerAndEquipModels.Length;
        for (int i = 0; i < length; ++i)
        {
            PlayerAndEquipModel model = playerAndEquipModels[i];
            if (model.id == 0)
            {
                continue;
            }
            // Player/equip models go in last, so they replace any monster, NPC or mount model with
            // the same id in modelIndexs.
            modelIndexs[model.id] = model;
        }

        // Player/equip models are also indexed on their own, so GetPlayerModel never returns a
        // model from the other three tables.
        length = playerAndEquipModels.Length;
        for (int i = 0; i < length; ++i)
        {
            PlayerAndEquipModel model = playerAndEquipModels[i];
            if (model.id == 0)
            {
                continue;
            }
            playermodelIndex[model.id] = model;
        }
        SystemErrorCodeIndexs.Clear();
        length = SystemErrorCodes.Length;
        for (var i = 0; i < length; ++i)
        {
            SystemErrorCode config = SystemErrorCodes[i];
            // Key 0 rows are skipped, so GetSystemErrorMsg(0) always gives the placeholder text.
            if (config.key == 0)
            {
                continue;
            }
            SystemErrorCodeIndexs[config.key] = config;
        }
        LevelExperienceDataIndexs.Clear();
        length = LevelExperienceDatas.Length;

        for (var i = 0; i < length; ++i)
        {
            LevelExperienceData config = LevelExperienceDatas[i];
            // Level 0 rows are skipped; later rows for the same level overwrite earlier ones.
            if (config.Level == 0)
            {
                continue;
            }
            LevelExperienceDataIndexs[config.Level] = config;
        }
    }

    /// <summary>
    /// A plain call runs only once. With forTest, any previous indexes are cleared and everything
    /// is parsed and indexed again.
    /// </summary>
    public void Initial(bool forTest = false)
    {
        if (!forTest && isInitialed)
        {
            return;
        }
        LoggerHelper.Warning("Database Initial", true);
        if (isInitialed)
        {
            // Clearing is required before a rebuild because DoLoadSkill, DoLoadSkillEffect and
            // GetMonsterIndex neither clear their dictionaries nor replace ids already present.
            // Without it, rows from the old data would survive.
            ClearDatabaseDict();
        }
        // This flag is set before parsing, so a later plain call returns early even if this run
        // stopped partway.
        isInitialed = true;
        // Parsing must come before all the indexing steps below, because each of them reads the
        // arrays this call fills.
        ParserTextAsset();

        DoLoadArtRes();
        DoLoadStateConfig();

        LoadModel();
        DoLoadSkill();
        DoLoadDamageShowConfig();
        LoadJumpConfig();//跳跃 
        DoLoadSkillEffect();
        DoLoadMapInfo();
        DoLoadShakeParam();
        DoLoadCmViewParam();
        DoLanguagePack();
        DoLoadNpc();
        DoShield();
        DoLoadName();
        DoloadMapcache();
        DoLoadMapSafeTyZone();
        DoLoadQuestion();
        DoloadTalkWord();
        DoloadFlySwing();
        DoloadFlyPosition();
        DoloadLevelEnterTips();
        DoloadSpecialCopyGuides();
        // Builds languageDataDict, the table used by GetLanguageText.
        GetLanguageData();
        // Client config is loaded after every table is indexed; ClearDatabaseDict disposes it
        // again on a rebuild.
        LoadConfigManager.LoadClientConfig();
        GetMonsterIndex();
    }
    /// <summary>
    /// Skips rows with id 0 or an empty name. The first row per id wins, and existing entries are
    /// never cleared here.
    /// </summary>
    public void GetMonsterIndex()
    {
        for (int i = 0, length = monsters.Length; i < length; i++)
        {
            Monster monster = monsters[i];
            if (monster.id == 0 || string.IsNullOrEmpty(monster.name))
            {
                continue;
            }
            if (monsterIndexs.ContainsKey(monster.id))
            {
                continue;
            }
            monsterIndexs.Add(monster.id, monster);
        }
    }

    /// <summary>
    /// Only the dictionaries and lists are emptied; the parsed arrays stay until ParserTextAsset
    /// replaces them. The client config is disposed and a full GC.Collect runs before reloading.
    /// </summary>
    void ClearDatabaseDict()
    {
        artResIndexs.Clear();
        StatesDic.Clear();
        skillInfoIndexs.Clear();
        skilldamageshowDict.Clear();
        JumpActionDic.Clear();
        playerFightSkill.Clear();
        skillEffIndexs.Clear();
        skillEffMonsterIndexs.Clear();
        modelIndexs.Clear();             //怪物模型
        playermodelIndex.Clear();        //玩家配置模型
        npcIndexs.Clear();
        SystemErrorCodeIndexs.Clear();
        LevelExperienceDataIndexs.Clear();
        LanguagePackValList.Clear();
        mapNameList.Clear();
        monsterIndexs.Clear();
        shakeParamConfigList.Clear();
        cmViewParamCongfiglist.Clear();
        mapcacheDict.Clear();
        mapsafetyzoneDict.Clear();
        questioinsAPack.Clear();
        questioinsBPack.Clear();
        talkwordsDict.Clear();
        FlySwingDict.Clear();
        flypositionDic.Clear();
        levelEnterTipsDic.Clear();
        Surname_surname_list.Clear();
        SpecialCopyEnterGuideDic.Clear();

        Surname_boyname_List.Clear();
        Surname_girlname_List.Clear();
        LoadConfigManager.DisPoseClientConfig();
        languageDataDict.Clear();
        GC.Collect();

    }


    /// <summary>
    /// Words are lowercased, and a repeated word is removed and added again so it appears once, at
    /// its last position. For example, "A", "b", "a" becomes "b", "a".
    /// </summary>
    public void DoShield()
    {
        listShieldWorlds.Clear();
        for (int i = 0; i < ShieldStrings.Length; i++)
        {
            string shieldString = ShieldStrings[i];
            shieldString = shieldString.ToLower();
            if (!string.IsNullOrEmpty(shieldString))
            {
                listShieldWorlds.Remove(shieldString);
                listShieldWorlds.Add(shieldString);
            }
        }
    }

    /// <summary>
    /// Groups cache rows by mapid, keeping table order within each map.
    /// </summary>
    [DoNotToLua]
    public void DoloadMapcache()
    {
        mapcacheDict.Clear();
        for (int i = 0; i < mapcacheArray.Length; i++)
        {
            if (!mapcacheDict.ContainsKey(mapcacheArray[i].mapid))
            {
                mapcacheDict[mapcacheArray[i].mapid] = new List<MapCacheConfig>();
            }
            mapcacheDict[mapcacheArray[i].mapid].Add(mapcacheArray[i]);
        }
    }

    /// <summary>
    /// Returns the stored list itself, so changes a caller makes are visible to later callers;
    /// returns null when the map has no rows.
    /// </summary>
    public List<MapCacheConfig> GetMapCacheConfig(int mapid)
    {
        if (mapcacheDict.ContainsKey(mapid))
        {
            return mapcacheDict[mapid];
        }
        return null;
    }
    #region jumpConfig ps:DoOubleClick
    /// <summary>
    /// Groups jump actions by CarrType. A row already in that group's list, as judged by
    /// List.Contains, is not added twice.
    /// </summary>
    [DoNotToLua]
    public void LoadJumpConfig()
    {
        JumpActionDic.Clear();
        for (int i = 0; i < JumpActions.Length; ++i)
        {
            JumpActionConfig jumpconfig = JumpActions[i];
            if (JumpActionDic.ContainsKey(jumpconfig.CarrType))
            {
                if (!JumpActionDic[jumpconfig.CarrType].Contains(jumpconfig))
                {
                    JumpActionDic[jumpconfig.CarrType].Add(jumpconfig);
                }
            }
            else
            {
                JumpActionDic[jumpconfig.CarrType] = new List<JumpActionConfig>() { jumpconfig };
            }
        }
    }

    /// <summary>
    /// With a non-zero id, returns the first row in that carr group with that JumpId, ignoring
    /// type. With id 0, picks uniformly at random among the rows whose JumpActionType equals type.
    /// For example, rows with types 1, 1, 3 and type 1 draw Random.Range(0, 2), which gives index 0
    /// or 1. Any miss logs an error and returns null.
    /// </summary>
    public JumpActionConfig GetJumpConfig(int carr, int type, int id = 0)
    {
        if (JumpActionDic.ContainsKey(carr)
            && JumpActionDic[carr].Count != 0)
        {
            List<JumpActionConfig> actions = new List<JumpActionConfig>();
            int i = 0;
            for (i = 0; i < JumpActionDic[carr].Count; ++i)
            {
                if (id == 0) //没有ID的情况下 随机跳
                {
                    if (JumpActionDic[carr][i].JumpActionType == type)
                    {
                        actions.Add(JumpActionDic[carr][i]);
                    }
                }
                else
                {
                    if (JumpActionDic[carr][i].JumpId == id)
                    {
                        return JumpActionDic[carr][i];
                    }
                }
            }
            if (actions.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, actions.Count);
                return actions[index];
            }
        }
        Debug.LogError(carr + "null" + "GetJumpConfig" + type + "  " + id);
        return null;
    }
    #endregion

    /// <summary>
    /// Keys on matName; the last row wins for a repeated name.
    /// </summary>
    public void DoLoadArtRes()
    {
        artResIndexs.Clear();
        for (int i = 0; i < artResVector.Length; ++i)
        {
            ArtRes artRes = artResVector[i];
            artResIndexs[artRes.matName] = artRes;
        }
    }
    //Playerstates and monsterstate
    public void DoLoadStateConfig()
    {
        // Builds a two-level index by StateClassId, then State_id. A later row with the same pair
        // overwrites the earlier one.
        StatesDic.Clear();
        for (int i = 0; i < stateConfigs.Length; ++i)
        {
            StateConfig state = stateConfigs[i];
            if (StatesDic.ContainsKey(state.StateClassId))
            {
                if (StatesDic[state.StateClassId].ContainsKey(state.State_id))
                {
                    StatesDic[state.StateClassId][state.State_id] = state;
                }
                else
                {
                    StatesDic[state.StateClassId].Add(state.State_id, state);
                }

            }
            else
            {
                StatesDic.Add(state.StateClassId, new Dictionary<int, StateConfig>());
                StatesDic[state.StateClassId][state.State_id] = state;
            }
        }
    }

    /// <summary>
    /// Does not clear either dictionary; a rebuild relies on ClearDatabaseDict. Id 0 is skipped and
    /// the first entry per id wins.
    /// </summary>
    public void DoLoadSkillEffect()
    {
        for (int i = 0; i < skilldata.skills.Length; i++)
        {
            Skill skill = skilldata.skills[i];
            if (skill.id == 0)
            {
                continue;
            }
            if (skillEffIndexs.ContainsKey(skill.id))
            {
                continue;
            }
            skillEffIndexs.Add(skill.id, skill);
        }
        for (int i = 0; i < skilldata.MonsterSkills.Length; i++)
        {
            Skill skill = skilldata.MonsterSkills[i];
            if (skill.id == 0)
            {
                continue;
            }
            if (skillEffMonsterIndexs.ContainsKey(skill.id))
            {
                continue;
            }
            skillEffMonsterIndexs.Add(skill.id, skill);
        }

    }



    /// <summary>
    /// Only positive skillIDs are indexed. playerFightSkill keeps the last row per id, while
    /// skillInfoIndexs keeps the first. For example, rows A then B, both with id 5, give
    /// GetPlayerSkill(5) = B and GetSkill(5) = A.
    /// </summary>
    public void DoLoadSkill()
    {
        for (int i = 0, max = PlayerSkillConfigs.Length; i < max; ++i)
        {
            SkillTemplate skill = PlayerSkillConfigs[i];
            if (skill.skillID > 0)
            {
                if (playerFightSkill.ContainsKey(skill.skillID))
                {
                    playerFightSkill.Remove(skill.skillID);
                    playerFightSkill.Add(skill.skillID, skill);
                }
                else
                {
                    playerFightSkill.Add(skill.skillID, skill);
                }
                if (!skillInfoIndexs.ContainsKey(skill.skillID))
                {
                    skillInfoIndexs.Add(skill.skillID, skill);
                }
            }
        }
    }

    #region 技能受击飘字
    /// <summary>
    /// 做个技能受击飘字配置表索引
    /// </summary>
    [DoNotToLua]
    public void DoLoadDamageShowConfig()
    {
        // The last row per skillId wins. skillId 0 is stored, but GetSkillDamageShowConfig never
        // returns it.
        skilldamageshowDict.Clear();
        for (int i = 0; i < skilldamagershows.Length; ++i)
        {
            SkillDamageShowConfig skillconfig = skilldamagershows[i];
            skilldamageshowDict[skillconfig.skillId] = skillconfig;
        }
    }
    #endregion


    #region new mapinfo

    public void DoLoadMapInfo()
    {
        // The last row per map id wins.
        mapNameList.Clear();
        for (int i = 0; i < mapNames.Length; ++i)
        {
            MapInfoConfig mapInfo = mapNames[i];
            mapNameList[mapInfo.id] = mapInfo;
        }
    }

    #endregion new mapinfo

    #region ShackeParam
    public void DoLoadShakeParam()
    {
        // Uses Add, so a repeated ShakeLevel throws ArgumentException and stops the rest of
        // Initial.
        shakeParamConfigList.Clear();
        for (int i = 0; i < ShakeParamConfigs.Length; ++i)
        {
            ShakeParamConfig shakeparam = ShakeParamConfigs[i];
            shakeParamConfigList.Add(shakeparam.ShakeLevel, shakeparam);
        }
    }
    #endregion


    #region cameraveiw
    public void DoLoadCmViewParam()
    {
        // Uses Add, so a repeated CameraMoveID throws ArgumentException and stops the rest of
        // Initial.
        cmViewParamCongfiglist.Clear();
        for (int i = 0; i < CmViewParamConfigs.Length; ++i)
        {
            CameraViewParamConfig cameraParam = CmViewParamConfigs[i];
            cmViewParamCongfiglist.Add(cameraParam.CameraMoveID, cameraParam);
        }
    }
    #endregion


    #region languagepack
    /// <summary>
    /// Rows with an empty key are skipped. The literal two-character sequence backslash-n in a
    /// value is turned into Environment.NewLine. The first row for each group and key wins.
    /// </summary>
    public void DoLanguagePack()
    {
        LanguagePackValList.Clear();
        for (int i = 0; i < LanguagePacks.Length; ++i)
        {
            LanguagePackConfig pack = LanguagePacks[i];
            if (!pack.key.IsNullOrEmpty())
            {
                if (!LanguagePackValList.ContainsKey(pack.id))
                {
                    Dictionary<string, string> packList = new Dictionary<string, string>();
                    packList.Add(pack.key, pack.val.Replace("\\n", Environment.NewLine));
                    LanguagePackValList.Add(pack.id, packList);
                }
                else
                {
                    Dictionary<string, string> packList = LanguagePackValList[pack.id];
                    if (!packList.ContainsKey(pack.key))
                    {
                        packList.Add(pack.key, pack.val.Replace("\\n", Environment.NewLine));
                    }
                }
            }
        }
        // The second pack runs after the first, so it only supplies group/key pairs the first pack
        // lacks.
        for (int i = 0; i < LanguagePacks1.Length; ++i)
        {
            LanguagePackConfig pack = LanguagePacks1[i];
            if (!pack.key.IsNullOrEmpty())
            {
                if (!LanguagePackValList.ContainsKey(pack.id))
                {
                    Dictionary<string, string> packList = new Dictionary<string, string>();
                    packList.Add(pack.key, pack.val.Replace("\\n", Environment.NewLine));
                    LanguagePackValList.Add(pack.id, packList);
                }
                else
                {
                    Dictionary<string, string> packList = LanguagePackValList[pack.id];
                    if (!packList.ContainsKey(pack.key))
                    {
                        packList.Add(pack.key, pack.val.Replace("\\n", Environment.NewLine));
                    }
                }
            }
        }

    }
    #endregion


    #region loadname
    /// <summary>
    /// Each name column is collected independently and empty cells are skipped, so the three lists
    /// can have different lengths.
    /// </summary>
    public void DoLoadName()
    {
        Surname_surname_list.Clear();
        Surname_boyname_List.Clear();
        Surname_girlname_List.Clear();
        for (int i = 0; i < SurnameInfor.Length; i++)
        {
            SurnameLibrary surname = SurnameInfor[i];
            if (!string.IsNullOrEmpty(surname.Surname))
            {
                Surname_surname_list.Add(surname.Surname);
            }
            if (!string.IsNullOrEmpty(surname.boy_name))
            {
                Surname_boyname_List.Add(surname.boy_name);
            }
            if (!string.IsNullOrEmpty(surname.girl_name))
            {
                Surname_girlname_List.Add(surname.girl_name);
            }
        }
    }
    #endregion 

    /// <summary>
    /// The first row per id wins; id 0 is not filtered out.
    /// </summary>
    public void DoLoadNpc()
    {
        npcIndexs.Clear();
        for (int i = 0; i < npcs.Length; i++)
        {
            NpcData npc = npcs[i];
            if (!npcIndexs.ContainsKey(npc.id))
            {
                npcIndexs.Add(npc.id, npc);
            }
        }
    }

    /// <summary>
    /// Same lookup as GetNpcDataByType, but a miss returns null without logging.
    /// </summary>
    public NpcData GetNpcDataById(int npcId)
    {
        if (npcIndexs.ContainsKey(npcId))
        {
            return npcIndexs[npcId];
        }
        return null;
    }
    #region safetyzone
    [DoNotToLua]
    public void DoLoadMapSafeTyZone()
    {
        // Collects every safety-zone point per mapid in table order.
        mapsafetyzoneDict.Clear();
        for (int i = 0; i < mapsafetyzxones.Length; ++i)
        {
            MapSafetyZoneConfig mapsafezoneconfig = mapsafetyzxones[i];
            if (!mapsafetyzoneDict.ContainsKey(mapsafezoneconfig.mapid))
            {
                mapsafetyzoneDict.Add(mapsafezoneconfig.mapid, new List<Vector2>());
            }
            mapsafetyzoneDict[mapsafezoneconfig.mapid].Add(mapsafezoneconfig.pos);
        }
    }
    #endregion safetyzone
    #region DoLoadQuestion
    [DoNotToLua]
    public void DoLoadQuestion()
    {
        // In both tables, the first row per id wins.
        questioinsAPack.Clear();
        questioinsBPack.Clear();
        for (int i = 0; i < questioinsAs.Length; ++i)
        {
            if (!questioinsAPack.ContainsKey(questioinsAs[i].id))
            {
                questioinsAPack.Add(questioinsAs[i].id, questioinsAs[i]);
            }
        }
        for (int i = 0; i < questioinsBs.Length; ++i)
        {
            if (!questioinsBPack.ContainsKey(questioinsBs[i].id))
            {
                questioinsBPack.Add(questioinsBs[i].id, questioinsBs[i]);
            }
        }
    }

    #endregion

    /// <summary>
    /// Returns the stored list itself, or null when the map has no safety-zone rows.
    /// </summary>
    [DoNotToLua]
    public List<Vector2> GetMapSafetyZoneConfig(int mapid)
    {
        if (mapsafetyzoneDict.ContainsKey(mapid))
        {
            return mapsafetyzoneDict[mapid];
        }
        return null;
    }
    /// <summary>
    /// Returns null when either the state class or the state id is missing.
    /// </summary>
    [DoNotToLua]
    public StateConfig GetStateConfig(int type, int id)
    {
        if (StatesDic.ContainsKey(type))
        {
            StateConfig state = null;
            if (!StatesDic[type].TryGetValue(id, out state))
            {
                return null;
            }
            return state;
        }
        return null;
    }
    /// <summary>
    /// type is a row position in LockBossCameraConfigs, not an id column. Positions past the end
    /// return null.
    /// </summary>
    [DoNotToLua]
    public LockBossCameraConfig GetLockBossCameraConfig(int type)
    {
        if (LockBossCameraConfigs.Length <= type)
        {
            return null;
        }
        return LockBossCameraConfigs[type];
    }
    /// <summary>
    /// Returns an empty string when either the group or the key is missing. A found value is passed
    /// through GetCarrString before it is returned.
    /// </summary>
    [DoNotToLua]
    public string GetLanguagePark(string group, string key)
    {
        string value = string.Empty;
        if (LanguagePackValList.ContainsKey(group) && LanguagePackValList[group].ContainsKey(key))
        {
            return LanguagePackValList[group][key].GetCarrString();
        }
        return value;
    }
    
    /// <summary>
    /// Returns the first row matching both GuildID and GuildIndex, or null.
    /// </summary>
    [DoNotToLua]
    public GuildData GetGuildDataByID(int ID, int Index)
    {
        return GuildDatas.FirstOrDefault(obj => (obj.GuildID == ID && obj.GuildIndex == Index));
    }
    /// <summary>
    /// Returns the first row in table order with the given OpenTaskID and OpenLevel at or below
    /// lvl, so row order decides between several eligible rows.
    /// </summary>
    [DoNotToLua]
    public GuildData GetEXGuildDataByID(int lvl, int ID)
    {
        return ExpernenceGuildDatas.FirstOrDefault(obj => (obj.OpenLevel <= lvl && obj.OpenTaskID == ID));
    }

    /// <summary>
    /// Returns the first row whose TaskID matches, or null.
    /// </summary>
    [DoNotToLua]
    public ActiveIconData GetActiveIconByID(int Id)
    {
        return ActiveIconDatas.FirstOrDefault(obj => (obj.TaskID == Id));
    }
    /// <summary>
    /// level is a row position. It must lie in 0 to 4 and also be below the table length. For
    /// example, level 4 with only three rows fails the second check, logs, and returns null.
    /// </summary>
    [DoNotToLua]
    public SystemSettingConfig GetSystemSettingCfg(int level)
    {
        if (level < 0 || level > 4)
        {
            Debug.LogError("SystemSetting Level must be 1~4");
            return null;
        }
        if (level >= SystemSettingConfigs.Length)
        {
            Debug.LogError("error Setting Level " + level);
            return null;
        }
        return SystemSettingConfigs[level];
    }
    /// <summary>
    /// A tip matches when minlevel &lt; level &lt;= maxlevel. With minlevel 10 and maxlevel 20,
    /// level 10 is excluded and level 20 is included. Returns null rather than an empty list when
    /// nothing matches.
    /// </summary>
    [DoNotToLua]
    public List<LoadingTips> PandaTalkTips(int level)
    {
        List<LoadingTips> talks = new List<LoadingTips>();
        for (int i = 0; i < ElfSpeakTips.Length; i++)
        {
            if (ElfSpeakTips[i].maxlevel >= level && ElfSpeakTips[i].minlevel < level)
            {
                talks.Add(ElfSpeakTips[i]);
            }
        }
        if (talks != null && talks.Count > 0)
        {
            return talks;
        }
        return null;
    }
    /// <summary>
    /// The loop keeps going after a match, so the last row with this id wins. With no match, a
    /// freshly constructed Introducedatas is returned instead of null.
    /// </summary>
    [DoNotToLua]
    public Introducedatas CurIntroducedata(int id)
    {
        Introducedatas sysIntro = new Introducedatas();
        for (int i = 0; i < SysIntroducedatas.Length; i++)
        {
            if (SysIntroducedatas[i].id == id)
            {
                sysIntro = SysIntroducedatas[i];
            }
        }
        return sysIntro;
    }
    /// <summary>
    /// Collects the rows of one group in table order; returns null when the group has none.
    /// </summary>
    [DoNotToLua]
    public List<Introducedatas> SysIntroducesbytitle(int group)
    {
        List<Introducedatas> sysIntro = new List<Introducedatas>();
        for (int i = 0; i < SysIntroducedatas.Length; i++)
        {
            if (SysIntroducedatas[i].group == group)
            {
                sysIntro.Add(SysIntroducedatas[i]);
            }
        }
        if (sysIntro != null && sysIntro.Count > 0)
        {
            return sysIntro;
        }
        return null;
    }

    /// <summary>
    /// Counts the non-null rows with a positive group, then returns the group of the row at
    /// position count minus 1. With groups 1, 1, 2, 2, 3 the count is 5 and row 4 gives 3. This
    /// equals the highest group only when positive-group rows come first, sorted ascending.
    /// </summary>
    [DoNotToLua]
    public int GetIntroducedatasNums()
    {
        int g = 0;
        for (int i = 0; i < SysIntroducedatas.Length; i++)
        {
            if (SysIntroducedatas[i]!=null &&SysIntroducedatas[i].group >0)
            {
                g++;
            }
        }
        return SysIntroducedatas[g-1].group;
    }



    /// <summary>
    /// Same level window as PandaTalkTips (minlevel exclusive, maxlevel inclusive), also filtered
    /// by bossid. Returns null when nothing matches.
    /// </summary>
    [DoNotToLua]
    public List<MonstertalksTips> BossTalkTips(int level, int bossId)
    {
        List<MonstertalksTips> talks = new List<MonstertalksTips>();
        for (int i = 0; i < BossSpeakTips.Length; i++)
        {
            if (BossSpeakTips[i].bossid == bossId && BossSpeakTips[i].maxlevel >= level && BossSpeakTips[i].minlevel < level)
            {
                talks.Add(BossSpeakTips[i]);
            }
        }
        if (talks != null && talks.Count > 0)
        {
            return talks;
        }
        return null;
    }
    [DoNotToLua]
    public void DoloadTalkWord()
    {
        // Keyed by audioName; the last row wins for a repeated name.
        talkwordsDict.Clear();
        for (int i = 0; i < talkwords.Length; i++)
        {
            talkwordsDict[talkwords[i].audioName] = talkwords[i];
        }
    }
    /// <summary>
    /// key:音频文件名称
    /// </summary>
    public TalkWordsConfig GetTalkWords(string speakAudio)
    {
        if (talkwordsDict.ContainsKey(speakAudio))
        {
            return talkwordsDict[speakAudio];
        }
        return null;
    }
    [DoNotToLua]
    public void DoloadFlySwing()
    {
        FlySwingDict.Clear();
        for (int i = 0; i < flySwings.Length; i++)
        {
            // The key joins carr and sex with an underscore, the same form GetFlySwings builds for
            // lookup.
            FlySwingDict[flySwings[i].carr + "_" + flySwings[i].sex] = flySwings[i];
        }
    }

    #region GetflyPosition
    public FlySwingConfig GetFlySwings(int carr, int sex)
    {
        if (FlySwingDict.ContainsKey(carr + "_" + sex))
        {
            return FlySwingDict[carr + "_" + sex];
        }
        return null;
    }
    #endregion

    #region Getflyface
    [DoNotToLua]
    public void DoloadFlyPosition()
    {
        // Keyed by taskId; the last row wins.
        flypositionDic.Clear();
        for (int i = 0; i < flypositions.Length; i++)
        {
            flypositionDic[flypositions[i].taskId] = flypositions[i];
        }
    }
    public FlyPositionConfig GetFlyPosition(int taskId)  //taskinfo 的ID
    {
        if (flypositionDic.ContainsKey(taskId))
        {
            return flypositionDic[taskId];
        }
        return null;
    }
    #endregion

    [DoNotToLua]
    public void DoloadLevelEnterTips()
    {
		// Keyed by LevelId; the last row wins.
		levelEnterTipsDic.Clear();
        for (int i = 0; i < LevelEnterTips.Length; i++)
        {
            levelEnterTipsDic[LevelEnterTips[i].LevelId] = LevelEnterTips[i];
        }
    }
    public LevelEnterTipsConfig GetLevelEnterTipsConfig(int levelId)
    {
        if (levelEnterTipsDic.ContainsKey(levelId))
        {
            return levelEnterTipsDic[levelId];
        }
        return null;
    }

    [DoNotToLua]
    public void DoloadSpecialCopyGuides()
    {
        // Keyed by NpcId; the last row wins.
        SpecialCopyEnterGuideDic.Clear();
        for (int i = 0; i < SpecialCopyEnterGuides.Length; i++)
        {
            SpecialCopyEnterGuideDic[SpecialCopyEnterGuides[i].NpcId] = SpecialCopyEnterGuides[i];
        }
    }

    public SpecialCopyEnterGuideConfig GetSpecialCopyEnterGuideConfig(int npcId)
    {
        if (SpecialCopyEnterGuideDic.ContainsKey(npcId))
        {
            return SpecialCopyEnterGuideDic[npcId];
        }
        return null;
    }
    /// <summary>
    /// Divides cur_server_tm by 1000, subtracts firstracttmt, and treats the difference as seconds.
    /// The day count is rounded up: a difference of 90000 gives 1.04 days and returns 2, and a
    /// difference of 0 returns 0.
    /// </summary>
    public int GetServerDays()
    {
        var time = NetSocket.Connection.cur_server_tm / 1000 - GameDataManager.activityData.firstracttmt;
        return Mathf.CeilToInt(time / 3600F / 24F);
    }
    /// <summary>
    /// Filters by dataType and returns a new array each call, which is empty rather than null when
    /// nothing matches.
    /// </summary>
    public NewServerActiveData[] getNewServerActiveDatasbyType(int type)
    {
        return NewServerActiveDatas.Where(obj => obj.dataType == type).ToArray();
    }

    /// <summary>
    /// Filters by activeType and returns a new array, which is empty when nothing matches.
    /// </summary>
    public FestivalAcitveData[] getFestivalActiveDatasbyType(int activeType)
    {
        return FestivalActiveDatas.Where(obj => obj.activeType == activeType).ToArray();
    }

    /// <summary>
    /// Returns the first row matching both SystemType and SystemPage, or null.
    /// </summary>
    public OpenSystemPageData getOpenSystemPageDataById(int id, int index)
    {
        return OpenSystemPageDatas.FirstOrDefault(obj => obj.SystemType == id && obj.SystemPage == index);
    }
    #endregion
}
