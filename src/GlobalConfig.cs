/// <summary>
/// Values are Unity layer indices, so each must stay within 0–31; declaration order is irrelevant,
/// only the explicit number counts.
/// </summary>
public enum SceneLayer
{
    UI = 5,//界面
    Item = 16,//道具层
    DropItem = 19,//掉落物品层
    Water = 4,//水面
    RemotePlayer = 14,//远程玩家
    Player = 8,//玩家
    Line = 9,//线（测试）
    Monster = 10,//怪物
    MeleeSelect = 11,//近战武器替身
    RangeWeapon = 12,//远程武器替身
    Avatar = 13,
    Plant = 18,//攻城战水晶
    ProtectArea = 20,//守护图保护区
    Npc = 21,//Npc
    Ground = 22,//地形模型
    NGui = 23,//血条渲染界面
    NGui_mis = 24,//头顶任务图标
    Loading = 31,//loading界面
}

public enum PlatformType
{
    assetbundles,
    assetbundles_android,
    assetbundles_iphone,
}

/// <summary>
/// 复制状态
/// </summary>
public enum CopyState
{
    Waiting,
    Copying,
    Success,
    Fail,
}

/// <summary>
/// 热更类型
/// </summary>
public enum HotType
{
	ORTHER,
    LAND,           //主场景
    COMMON,         //通用
}

public enum CutsTutType
{
    joystick,
    skill,
    move,
}
