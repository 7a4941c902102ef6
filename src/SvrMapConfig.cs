/*
 * Decodes zlib-compressed binary map tables into in-memory lookups. LoadMapsConfig reads a summary
 * of every map (name, link values, NPC positions) into simpleMapConfig and asks LoadConfigManager
 * to fetch a per-map file named map<id>.cxml for each new map id. LoadMapConfig later reads one
 * such file from DLManager.LocalAssetsPath and replaces mapConfig with its full detail:
 * parameters, links, NPCs, items, effects, monsters and grid. Both parsers depend on reading
 * fields in exactly the stored order, since each MsgStream read advances a shared position. The
 * NPC lookups scan the summary table, and get_npc_map_id caches what it finds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetSocket;
using System.IO;
using Ionic.Zlib;

/// <summary>
/// One NPC entry from the summary data. LoadMapsConfig fills only npc_id, npc_x and npc_y, so nr, r
/// and dis_tm keep their defaults.
/// </summary>
public class NpcsInfo {
    public ushort npc_id;
    public short npc_x;
    public short npc_y;
    public ushort nr;
    public ushort r;
    public uint dis_tm;
}

/// <summary>
/// Summary of one map. npcs keeps each NPC id once, in first-seen order, and npcinfo keeps the
/// first record read for each id.
/// </summary>
public class mapsInfo {
    public string name;
    public uint parent;
    public List<ushort> links = new List<ushort>();
    public List<uint> npcs = new List<uint>();
    public Dictionary<ushort, NpcsInfo> npcinfo = new Dictionary<ushort, NpcsInfo>();
}

/// <summary>
/// Full detail of one map as built by LoadMapConfig.
/// </summary>
public class mapInfo
{
    public mapParam param;

    public List<LinkInfo> Link = new List<LinkInfo>();
    public List<Map_npcInfo> Npc = new List<Map_npcInfo>();
    public List<MapItemsInfo> MapItems = new List<MapItemsInfo>();
    public List<MapEffectsInfo> MapEffects = new List<MapEffectsInfo>();
    public List<mapMonsterInfo> MapMons = new List<mapMonsterInfo>();

    /// <summary>
    /// One 16-bit value for each pair of bytes left after the monster section.
    /// </summary>
    public List<ushort> gridData = new List<ushort>();
}

public class mapParam
{
    /** 地图ID */
    public uint id;
    
    /** tile map 大小 */
    public ushort tile_size;
    
    /** 地图 宽度 */
    public ushort width;	
    
    /** 地图 高度 */
    public ushort height;
    
    /** tileset id */
    public ushort tile_set;
    
    /** pk 禁止标记 0:安全区 1:国战区 2:可pk */
    public byte pk;
    
    /** 地图名称 */
    public string name;
    
    /** 通道数量 */
    public uint links_count;

}

/// <summary>
/// LoadMapConfig reads the five ushort fields of a link but never dis_tm, so dis_tm stays 0.
/// </summary>
public class LinkInfo
{
    /** 传送点到达的地图 */
    public ushort goto_pos;

    /** 当前地图场景中的位置 */
    public ushort x;

    /** 当前地图场景中的位置 */
    public ushort y;

    /** 传送点到达的位置 */
    public ushort to_x;

    /** 传送点到达的位置 */
    public ushort to_y;

    /** 传送时间 */
    public uint dis_tm;
    
}

public class MapItemsInfo
{
    /** 物体资源ID */
    public ushort iid;
	
    /** X坐标 */
    public short x;
	
    /** Y坐标 */
    public short y;
    
	/** 绘制半径 */
    public byte r;
	
    /** 绘制顺序 1, 前景 2, 0 背景 3, 中景 */
    public byte order;
	
    /** 排序顺序 */
    public short zorder;
	
    /** 渲染模式 1:正片叠底 2:滤色 3:叠加 */
    public byte blendMode;
}

/// <summary>
/// LoadMapConfig sets nid, x, y and nr only; ctm, dis_tm, isVir and doAction keep their defaults
/// here.
/// </summary>
public class Map_npcInfo
{
    public ushort nid;
    public ushort x;
    public ushort y;
    public ushort nr;
    public double ctm;
    public double dis_tm;

    /// <summary>
    /// 是否是虚地图上的NPC
    /// </summary>
    public bool isVir = false;

    /// <summary>
    /// 点击NPC触发的事件
    /// </summary>
    public Action doAction;
}

public class MapEffectsInfo
{
    /** X坐标 */
    public short x;
	
    /** Y坐标 */
    public short y;
    
	/** 绘制半径 */
    public byte r;
	
    /** 绘制顺序 1, 前景 2, 0 背景 3, 中景 */
    public byte order;
	
    /** 排序顺序 */
    public short zorder;
	
    /** 渲染模式 1:正片叠底 2:滤色 3:叠加 */
    public byte blendMode;
    
    /// <summary>
    /// 模型资源名称 路径+名称
    /// </summary>
    public string obj;
}

public class mapMonsterInfo
{
    /** 怪物ID */
    public ushort mid;
	
    /** X坐标 */
    public short x;
	
    /** Y坐标 */
    public short y;
}

public  class SvrMapConfig {

    /// <summary> 地图信息 </summary>
	public  Dictionary<ushort, mapsInfo> simpleMapConfig = new Dictionary<ushort, mapsInfo> ();//id 为key
	/// <summary>
	/// Holds at most one map, because LoadMapConfig clears it before adding.
	/// </summary>
	public  Dictionary<uint, mapInfo> mapConfig = new Dictionary<uint, mapInfo>();
    /// <summary>
    /// Cache from NPC id to map id, filled only by successful get_npc_map_id lookups.
    /// </summary>
    protected Dictionary<uint, uint> _npc_in_map_id = new Dictionary<uint, uint>();

    public SvrMapConfig () {

	}
	
	/// <summary>
	/// Layout: a ushort map count, then per map a ushort id, a string name, a ushort link count
	/// with that many ushort values, and a ushort NPC count with that many (ushort id, short x,
	/// short y) records. For example, a count of 2 followed by two such records makes two loop
	/// passes.
	/// </summary>
	public void  LoadMapsConfig(byte[] data){
        byte[] mapData = ZlibStream.UncompressBuffer(data);
        MsgStream ms = new MsgStream();
        ushort mapCount = new ushort();
        ms.Read(mapData,ref mapCount);
        for(uint i = 0 ; i < mapCount ; i++) {

            mapsInfo mapinfo = new mapsInfo();

            // 地图ID
            ushort mapID = new ushort();
            ms.Read(mapData,ref mapID);
            // 地图名称
            ms.ReadStr(mapData,ref mapinfo.name);
            // 连接
            ushort linkNum = new ushort();
            ms.Read(mapData,ref linkNum);
            for(uint j = 0 ; j < linkNum ; j++) {
                ushort ss = new ushort();
                ms.Read(mapData,ref ss);
                mapinfo.links.Add(ss);
            }
            
            ushort npcNum = new ushort();
            ms.Read(mapData,ref npcNum);
            for(uint j = 0 ; j < npcNum ; j++) {
                NpcsInfo info =new NpcsInfo();
                info.npc_id = 0;
                info.npc_x = 0;
                info.npc_y = 0;

                ms.Read(mapData,ref info.npc_id);
                ms.Read(mapData,ref info.npc_x);
                ms.Read(mapData,ref info.npc_y);

                // Duplicate NPC ids within one map are still read, which keeps the stream aligned,
                // but only the first one is stored.
                if (!mapinfo.npcs.Contains(info.npc_id))
                {
                    mapinfo.npcs.Add(info.npc_id);
                }

                if (!mapinfo.npcinfo.ContainsKey(info.npc_id))
                {
                    mapinfo.npcinfo.Add(info.npc_id, info);
                }
            }

            // A repeated map id is fully parsed, which keeps the stream position right, but is
            // then discarded and no second download is requested.
            if (!simpleMapConfig.ContainsKey(mapID))
            {
                simpleMapConfig.Add(mapID, mapinfo);
                LoadConfigManager.DownLoadConifg("get_smap&id=" + mapID, "999999", "map" + mapID + ".cxml", null, true);
            }
        }
	}

    public void LoadMapConfig(uint mapid)
    {
        // The file is read synchronously from local storage, so it must already exist at this
        // path.
        byte[] data = System.IO.File.ReadAllBytes(DLManager.LocalAssetsPath + "map" + mapid + ".cxml");
        // An empty file returns before the Clear below, so any previously loaded map stays
        // available.
        if (data.Length == 0)
        {
            Debug.LogError("Can not Load MapConfig!");
            return;
        }
        mapConfig.Clear();
        byte[] mapData = ZlibStream.UncompressBuffer(data);
        MsgStream ms = new MsgStream();
        mapInfo info = new mapInfo();

        // The id is stored as a ushort and widened to uint for mapParam.id and the mapConfig key.
        ushort tmp = new ushort();
        ms.Read(mapData,ref tmp);
        uint id = tmp;
        mapParam mapparam = new mapParam();
        mapparam.id = id;
        ms.Read(mapData, ref mapparam.tile_size);
        ms.Read(mapData, ref mapparam.width);
        ms.Read(mapData, ref mapparam.height);
        ms.Read(mapData, ref mapparam.tile_set);
        ms.Read(mapData, ref mapparam.pk);
        ms.ReadStr(mapData, ref mapparam.name);
        ushort linkcount = new ushort();
        ms.Read(mapData, ref linkcount);
        mapparam.links_count = linkcount;
        info.param = mapparam;

        for (int j = 0; j < linkcount; j++)
        {
            LinkInfo links = new LinkInfo();
            ms.Read(mapData, ref links.goto_pos);
            ms.Read(mapData, ref links.x);
            ms.Read(mapData, ref links.y);
            ms.Read(mapData, ref links.to_x);
            ms.Read(mapData, ref links.to_y);

            info.Link.Add(links);
        }

        ushort npcCount = new ushort();
        ms.Read(mapData, ref npcCount);

        for (int j = 0; j < npcCount; j++)
        {
            Map_npcInfo npcinfo = new Map_npcInfo();
            ms.Read(mapData, ref npcinfo.nid);
            ms.Read(mapData, ref npcinfo.x);
            ms.Read(mapData, ref npcinfo.y);
            // Each record has exactly four ushort fields; an extra or missing read would shift
            // every later section.
            ms.Read(mapData, ref npcinfo.nr);

            info.Npc.Add(npcinfo);
        }

        ushort itemCount = new ushort();
        ms.Read(mapData, ref itemCount);

        for (int j = 0; j < itemCount; j++)
        {
            MapItemsInfo itemsInfo = new MapItemsInfo();
            ms.Read(mapData, ref itemsInfo.iid);
            ms.Read(mapData, ref itemsInfo.x);
            ms.Read(mapData, ref itemsInfo.y);
            ms.Read(mapData, ref itemsInfo.r);
            ms.Read(mapData, ref itemsInfo.order);
            ms.Read(mapData, ref itemsInfo.zorder);
            ms.Read(mapData, ref itemsInfo.blendMode);

            info.MapItems.Add(itemsInfo);
        }

        ushort effectCount = new ushort();
        ms.Read(mapData, ref effectCount);

        for (int j = 0; j < effectCount; j++)
        {
            MapEffectsInfo effectInfo = new MapEffectsInfo();
            ms.Read(mapData, ref effectInfo.x);
            ms.Read(mapData, ref effectInfo.y);
            ms.Read(mapData, ref effectInfo.r);
            ms.Read(mapData, ref effectInfo.order);
            ms.Read(mapData, ref effectInfo.zorder);
            ms.Read(mapData, ref effectInfo.blendMode);
            // The effect's model name is read last, after its fixed-size fields.
            ms.ReadStr(mapData, ref effectInfo.obj);
            info.MapEffects.Add(effectInfo);
        }
        ushort monCount = new ushort();
        ms.Read(mapData, ref monCount);

        for (int j = 0; j < monCount; j++)
        {
            mapMonsterInfo monInfo = new mapMonsterInfo();
            ms.Read(mapData, ref monInfo.mid);
            ms.Read(mapData, ref monInfo.x);
            ms.Read(mapData, ref monInfo.y);
            info.MapMons.Add(monInfo);
        }

        // The remaining readable amount is treated as a byte count, and each iteration consumes
        // one ushort. For example, 6 remaining bytes give i = 0, 2, 4 and three grid values.
        int gridLength = ms.GetCanRead(mapData);
        for (int i = 0; i < gridLength; i += 2)
        {
            ushort grid = new ushort();
            ms.Read(mapData, ref grid);
            info.gridData.Add(grid);
        }

        // mapConfig was cleared above, so this check only matters if the same instance is read
        // concurrently.
        if (!mapConfig.ContainsKey(id))
        {
            mapConfig.Add(id, info);
        }
        ms.Dispose();
        ms = null;
    }

    /// <summary>
    /// Returns null unless this id was the map most recently loaded by LoadMapConfig.
    /// </summary>
    public mapInfo GetMapInfo(uint mapid)
    {
        mapInfo info;
        mapConfig.TryGetValue(mapid, out info);
        return info;
    }

	/// <summary>
	/// Checks the cache first, then scans the maps in dictionary order and returns the first map
	/// whose npcs list holds the id, caching that answer. A miss returns 0 and is not cached, so
	/// the next call scans again. Ids above 65535 can never match, because the stored ids are
	/// ushort.
	/// </summary>
	public uint  get_npc_map_id(uint  npc_id){
        if (_npc_in_map_id != null && _npc_in_map_id.ContainsKey(npc_id))
            return _npc_in_map_id[npc_id];
		foreach (var kvp in simpleMapConfig) {
			if(0 == kvp.Value.npcs.Count)
				continue;
			for(int i=0;i<kvp.Value.npcs.Count;++i){
				uint  id = kvp.Value.npcs[i];
				if(id == npc_id){
                    _npc_in_map_id.Add(npc_id,kvp.Key);
					return kvp.Key;
				}
			}
		}
        return 0;
	}

    /// <summary>
    /// Scans every map's npcinfo in turn and returns a fresh copy of the first match, holding id,
    /// position and r, so changes made by the caller leave the table untouched. Nothing is cached;
    /// null means no map lists the id.
    /// </summary>
    public NpcsInfo get_npc_info(uint npc_id)
    {
        foreach (var kvp in simpleMapConfig)
        {
            if (0 == kvp.Value.npcinfo.Count)
                continue;
            Dictionary<ushort, NpcsInfo> npcinfos = kvp.Value.npcinfo;
            foreach (var item in npcinfos)
            {
                NpcsInfo ninfo = item.Value;
                NpcsInfo info = new NpcsInfo();
                info.npc_id = ninfo.npc_id;
                info.npc_x = ninfo.npc_x;
                info.npc_y = ninfo.npc_y;
                info.r = ninfo.r;
                if (info.npc_id == npc_id)
                {
                    return info;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The id is cast to ushort before lookup, so 65537 looks up map 1. Returns null when the
    /// summary has no such map.
    /// </summary>
    public mapsInfo getMapConfigByMapid(uint mapid)
    {
        if (simpleMapConfig.ContainsKey((ushort)mapid))
        {
            return simpleMapConfig[(ushort)mapid];
        }
        return null;
    }
}
