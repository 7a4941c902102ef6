/*
 * Keeps the state of the current map and answers grid questions about it: walkability, grid and
 * pixel conversion, nearby links and cross points, and paths. OnChangeMap loads the map config and
 * fills the collide and cover tables, and server messages add or remove block zones and temporary
 * links. IsWalkAble reads both tables, and _findPath runs an A* search over them on a binary heap
 * of pooled nodes; GetSmoothPath can then straighten the result with line-of-sight checks. Routes
 * between maps come from a depth-first walk of the map link config, which writes parent ids that
 * get_map_path reads back.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Cross;
using UnityEngine;

public class MapManager : MonoBehaviour
{

    /// <summary>
    /// Config of the current map; most grid queries return false, zero, null or a default when it
    /// is null.
    /// </summary>
    public mapInfo _mapInfo = null;
    /// <summary>
    /// Set by addMapsTempObjImpl when a message carries the single all-zero block zone record;
    /// nothing here clears it.
    /// </summary>
    public bool SkillMonsterTrigger = false;
    #region 成员变量

    /// <summary>
    /// Set in Awake, so the last MapManager component to wake is the one Instance returns.
    /// </summary>
    private static MapManager _instance;
    public static MapManager Instance { get { return _instance; } }
    #endregion

    private void Awake()
    {
        _instance = this;
    }

    #region 公有属性
    //当前所在地图
    public uint currentId = 0;
    public uint currentGpid = 0;
    //跨服地图跳转点
    private Variant _crossPointObj = null;
    //跳转地图ID
    public int _change_map_id = 0;
    //备用跨服地图跳转点
    protected Variant _clientMapObj = null;
    /// <summary>
    /// Camp directions parsed once from the "campdir" config on first use and cached; later config
    /// changes are not seen.
    /// </summary>
    private List<int> dirs;
    private List<uint> clanwarids;
    #endregion

    #region 私有属性

    //能走不能走
    private Dictionary<int, int> _CollideInfoEx = new Dictionary<int, int>(25000);
    //是否半透
    private Dictionary<int, int> _CoverInfoEx = new Dictionary<int, int>(25000);
    //阻挡信息
    private Dictionary<int, int> _BlockZoneInfo = new Dictionary<int, int>(25000);
    /// <summary>
    /// Block zones by id; _BlockZoneInfo is rebuilt from the union of these after every change.
    /// </summary>
    private Dictionary<int, BlockZone> _BlockZones = new Dictionary<int, BlockZone>(25000);
    //传送点
    private List<linkData> _tmpLinks = new List<linkData>();
    #endregion

    //当前是否初始化了跳转点
    protected bool _isInitCrossPoint = false;
    /// <summary>
    /// Cross points from the cross collision config, grouped by map id and then by point id; built
    /// once by _initMapCrossPoint.
    /// </summary>
    protected Dictionary<int, Dictionary<int, Variant>> _mapCrossPoint;

    /// <summary>
    /// Next free slot in the node pool for the current search; _findPath resets it to 0 before each
    /// search.
    /// </summary>
    private int index;

    /// <summary>
    /// Pool of MapNode objects shared by every search, so nodes from one search are overwritten by
    /// the next.
    /// </summary>
    private List<MapNode> cacheNode = new List<MapNode>();
    /// <summary>
    /// Returns the pooled node at slot count after passing it through Dispos. The pool is filled
    /// with 6000 nodes on first use and grows by 200 at a time, recursing until the slot exists;
    /// for example, count 6450 grows the pool three times, to 6600.
    /// </summary>
    private MapNode getNode(int count)
    {

        if (cacheNode.Count == 0)
        {
            for (int i = 0; i < 6000; i++)
            {
                cacheNode.Add(new MapNode());
            }
        }

        if (count >= cacheNode.Count)
        {
            for (int i = 0; i < 200; i++)
            {
                cacheNode.Add(new MapNode());
            }
            return getNode(count);
        }
        return cacheNode[count].Dispos();
    }

    /// <summary>
    /// Cross points met during the last search, plus those added on map change; GetPathPoint hands
    /// out this same list.
    /// </summary>
    private List<Point> _crossPointArr = new List<Point>(1000);
    /// <summary>
    /// Open list of the A* search, kept as a binary heap with the lowest F, then lowest H, at index
    /// 0.
    /// </summary>
    List<MapNode> Open_Grids = new List<MapNode>(5000);
    /// <summary>
    /// Open nodes by packed cell key, so a neighbour already on the open list is found without
    /// scanning the heap.
    /// </summary>
    Dictionary<int, MapNode> Open_Grids_map = new Dictionary<int, MapNode>(5000);
    /// <summary>
    /// Closed set of the search: cells already expanded, and blocked cells, are marked 1 and
    /// skipped afterwards.
    /// </summary>
    Dictionary<int, int> Grids_hex_mark = new Dictionary<int, int>(5000);
    /// <summary>
    /// Removes waypoints that a straight walkable line can skip. For each node i it scans from the
    /// far end backwards, and the first node j with a clear line from i has every node strictly
    /// between i and j removed. The list is changed in place and returned; null and lists of two or
    /// fewer nodes come back unchanged.
    /// </summary>
    public List<MapNode> GetSmoothPath(List<MapNode> path_ary)
    {
        if (path_ary == null || path_ary.Count <= 2)
        {
            return path_ary;
        }

        int loop_time = path_ary.Count - 2;
        loop_time = path_ary.Count;
        MapNode first_node;
        int count = 0;
        for (int i = 0; i <= loop_time - 2; i++)
        {
            first_node = path_ary[i];
            for (int j = loop_time - 1; j >= 0; j--)
            {
                // j reaching i+1 or i always passes, because a line between neighbouring or
                // identical cells has no interior cells to test.
                if (floydCrossAble(path_ary[j], first_node))
                {
                    for (int l = j - 1; l > i; l--)
                    {
                        path_ary.RemoveRange(l, 1);
                    }
                    // Keeps the scan bound in step with the shortened list.
                    loop_time = path_ary.Count;
                    break;
                }
            }
        }
        return path_ary;
    }
    /// <summary>
    /// True when every interior cell of the line from n1 to n2 is walkable; both end cells are not
    /// tested.
    /// </summary>
    private bool floydCrossAble(MapNode n1, MapNode n2)
    {

        List<Point> nodes = bresenhamNodes(new Point(n1.x, n1.y), new Point(n2.x, n2.y));

        for (int i = nodes.Count - 2; i > 0; i--)
        {
            if (!IsWalkAble((int)nodes[i].x, (int)nodes[i].y))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Lists the cells a line from p1 to p2 touches, starting with p1 and ending with p2. For a
    /// steep line the axes are swapped so that x is always the long axis, and cells are swapped
    /// back as they are added. For example, (0,0) to (3,1) gives a gradient of 1/3 and yields
    /// (0,0), (1,0), (1,1), (2,0), (2,1), (3,1).
    /// </summary>
    private List<Point> bresenhamNodes(Point p1, Point p2)
    {

        bool steep = Math.Abs(p2.y - p1.y) > Math.Abs(p2.x - p1.x);
        int swapVal;
        if (steep)
        {
            swapVal = p1.x;
            p1.x = p1.y;
            p1.y = swapVal;

            swapVal = p2.x;
            p2.x = p2.y;
            p2.y = swapVal;
        }

        // Step of +1, -1 or 0 along the long axis; it is 0 only when p1 and p2 are the same cell,
        // so the loop below does not run.
        int xStep = ((p2.x - p1.x) > 0 ? 1 : (((p2.x - p1.x) < 0) ? -1 : 0));
        float gradient = (float)(p2.y - p1.y) / System.Math.Abs(p2.x - p1.x);
        List<Point> nodes = new List<Point>();

        float x = p1.x + xStep;
        float y = p1.y + gradient;

        if (steep)
        {
            nodes.Add(new Point(p1.y, p1.x));
        }
        else
        {
            nodes.Add(new Point(p1.x, p1.y));
        }
        //寻路bug补丁
        //修补直角对穿的情况
        if (System.Math.Abs(p1.x - p2.x) == System.Math.Abs(p1.y - p2.y))
        {
            if (p1.x < p2.x && p1.y < p2.y)
            {
                nodes.Add(new Point(p1.x, p1.y + 1));
                nodes.Add(new Point(p2.x, p2.y - 1));
            }
            else if (p1.x > p2.x && p1.y > p2.y)
            {
                nodes.Add(new Point(p1.x, p1.y - 1));
                nodes.Add(new Point(p2.x, p2.y + 1));
            }
            else if (p1.x < p2.x && p1.y > p2.y)
            {
                nodes.Add(new Point(p1.x, p1.y - 1));
                nodes.Add(new Point(p2.x, p2.y + 1));
            }
            else if (p1.x > p2.x && p1.y < p2.y)
            {
                nodes.Add(new Point(p1.x, p1.y + 1));
                nodes.Add(new Point(p2.x, p2.y - 1));
            }
        }
        // x moves by whole steps from p1.x, so it reaches p2.x exactly and the float comparison
        // ends the loop.
        while (x != p2.x)
        {
            int floorY = (int)Math.Floor(y);
            int ceilY = (int)Math.Ceiling(y);

            if (steep)
            {
                nodes.Add(new Point(floorY, x));
            }
            else
            {
                nodes.Add(new Point(x, floorY));
            }

            // When y falls between two rows, both rows are added so a line clipping a corner still
            // checks both cells.
            if (floorY != ceilY)
            {
                if (steep)
                {
                    nodes.Add(new Point(ceilY, x));
                }
                else
                {
                    nodes.Add(new Point(x, ceilY));
                }
            }
            else if (gradient != 0)
            {
                if (steep)
                {
                    nodes.Add(new Point(ceilY + 1, x));
                    nodes.Add(new Point(ceilY - 1, x));
                }
                else
                {
                    nodes.Add(new Point(x, ceilY + 1));
                    nodes.Add(new Point(x, ceilY - 1));
                }
            }

            x += xStep;
            y += gradient;
        }

        if (steep)
        {
            nodes.Add(new Point(p2.y, p2.x));
        }
        else
        {
            nodes.Add(new Point(p2.x, p2.y));
        }

        return nodes;
    }
    #region 地图基本接口

    /// <summary>
    /// Decides whether the current map id is in a fixed set of ids. With forName false, three
    /// PlayerPrefs flags, each keyed by server or character ids and matched only when the stored
    /// value equals the character's cid, swap in a set that leaves out 66, 795 or 69. The first
    /// matching flag wins; with forName true, or with no flag, the full set is used.
    /// </summary>
    private bool isCurmapCutSceneMap(bool forName = false)
    {
        string wuxun_perfix = "forceCutScene";
        string perfix = "bwlCutScene";
        string cache_key = SystemManager.sid.ToString() + wuxun_perfix + PlayerManager.characterInfo.cid;
        if (!forName && PlayerPrefs.HasKey(cache_key) && PlayerPrefs.GetInt(cache_key) == PlayerManager.characterInfo.cid)
        {
            return currentId == 788 || currentId == 62 || currentId == 63 || currentId == 67 || currentId == 795 || currentId == 69;
        }

        cache_key = perfix + PlayerManager.characterInfo.cid;
        if (!forName && PlayerPrefs.HasKey(cache_key) && PlayerPrefs.GetInt(cache_key) == PlayerManager.characterInfo.cid)
        {
            return currentId == 788 || currentId == 62 || currentId == 63 || currentId == 67 || currentId == 66 || currentId == 69;
        }
        string old_cache_key = SystemManager.sid.ToString() + "wuxunben" + PlayerManager.characterInfo.cid;
        if (!forName && PlayerPrefs.HasKey(old_cache_key) && PlayerPrefs.GetInt(old_cache_key) == PlayerManager.characterInfo.cid)
        {
            return currentId == 788 || currentId == 62 || currentId == 63 || currentId == 67 || currentId == 66 || currentId == 795;
        }
        return currentId == 788 || currentId == 62 || currentId == 63 || currentId == 66 || currentId == 67 || currentId == 795 || currentId == 69;
    }

    public bool IsCurmapCutSceneMap(bool forName = false)
    {
        // Also true while the cutscene manager reports a cutscene playing, whatever the map.
        return isCurmapCutSceneMap(forName) || GameManager.Cutscenemgr != null && GameManager.Cutscenemgr.CutscenePlaying();
    }

    /// <summary>
    /// Checks the full id set only, without the PlayerPrefs flags.
    /// </summary>
    public bool isCurmapIDCutSceneMap(uint id)
    {
        return id == 788 || id == 62 || id == 63 || id == 66 || id == 67 || id == 795 || id == 69;
    }

    /// <summary>
    /// Returns -1 unless the current map is the configured "forcewarmapid" map. camp is 1-based, so
    /// camp 1 reads the first value of "campdir", and it must not exceed the number of listed
    /// values.
    /// </summary>
    public int GetCurMapDir(int camp)
    {
        int mapid = LoadConfigManager.clientGeneralConfig.GetCommonConf("forcewarmapid")._int;
        if (currentId == mapid)
        {
            if (dirs == null)
            {
                dirs = new List<int>();
                Variant lang = LoadConfigManager.clientGeneralConfig.GetCommonConf("campdir");
                if (lang != null)
                {
                    string[] strs = lang._str.split(",");
                    foreach (string str in strs)
                    {
                        int dir = Convert.ToInt32(str);
                        dirs.Add(dir);
                    }
                }
            }
            return dirs[camp - 1];
        }
        return -1;
    }
    /// <summary>
    /// The clan war id list is parsed from config on the first call and cached; a missing config
    /// entry leaves it empty, so every id is then false.
    /// </summary>
    public bool isClanWarid(uint mapid)
    {
        if (clanwarids == null)
        {
            clanwarids = new List<uint>();
            Variant lang = LoadConfigManager.clientGeneralConfig.GetCommonConf("clanwarId");
            if (lang != null)
            {
                string[] strs = lang._str.split(",");
                foreach (string str in strs)
                {
                    uint id = Convert.ToUInt32(str);
                    clanwarids.Add(id);
                }
            }
        }
        return clanwarids.Contains(mapid);
    }
    private List<uint> CloseWuxunMapIds;
    /// <summary>
    /// Same lazy parse-once pattern, checked against the current map id.
    /// </summary>
    public bool CloseWuxunMap()
    {
        if (CloseWuxunMapIds == null)
        {
            CloseWuxunMapIds = new List<uint>();
            Variant lang = LoadConfigManager.clientGeneralConfig.GetCommonConf("closeOtherWuxunMapid");
            if (lang != null)
            {
                string[] strs = lang._str.split(",");
                foreach (string str in strs)
                {
                    uint id = Convert.ToUInt32(str);
                    CloseWuxunMapIds.Add(id);
                }
            }
        }
        return CloseWuxunMapIds.Contains(currentId);
    }

    private List<uint> autoCheckFpsMapIds;
    /// <summary>
    /// Same lazy parse-once pattern; the map id is passed in rather than taken from currentId.
    /// </summary>
    public bool AutoCheckFps(uint mapId)
    {
        if (autoCheckFpsMapIds == null)
        {
            autoCheckFpsMapIds = new List<uint>();
            Variant lang = LoadConfigManager.clientGeneralConfig.GetCommonConf("autoCheckFpsMapId");
            if (lang != null)
            {
                string[] strs = lang._str.split(",");
                foreach (string str in strs)
                {
                    uint id = Convert.ToUInt32(str);
                    autoCheckFpsMapIds.Add(id);
                }
            }
        }
        return autoCheckFpsMapIds.Contains(mapId);
    }

    private List<uint> hidepetsmapids;
    /// <summary>
    /// Same lazy parse-once pattern; IsCurMapHidePets applies it to currentId.
    /// </summary>
    public bool MapHidePets(uint mapId)
    {
        if (hidepetsmapids == null)
        {
            hidepetsmapids = new List<uint>();
            Variant lang = LoadConfigManager.clientGeneralConfig.GetCommonConf("hidepetmaps");
            if (lang != null)
            {
                string[] strs = lang._str.split(",");
                foreach (string str in strs)
                {
                    uint id = Convert.ToUInt32(str);
                    hidepetsmapids.Add(id);
                }
            }
        }
        return hidepetsmapids.Contains(mapId);
    }

    public bool IsCurMapHidePets()
    {
        return MapHidePets(currentId);
    }
    /// <summary>
    /// Updates the ids, the player's stored map id and the map config, and then rebuilds the
    /// collide tables; block zones and temporary links are left as they are.
    /// </summary>
    public void OnChangeMap(NetSocket.Request.s2c_ret_map_change msg)
    {
        currentId = msg.mapid;
        currentGpid = msg.gpid;
        PlayerManager.characterInfo.map_id = msg.mapid;
        _mapInfo = LoadConfigManager.svrMapConfig.GetMapInfo(currentId);
        _initCollide();
    }
    #endregion

    #region 坐标转换

    //获取一个格子映射到屏幕的边长
    public ushort getTileSize()
    {
        // Returns 0 when no map is loaded, so callers dividing by it need their own check.
        ushort _tile_size = 0;
        if (_mapInfo != null)
        {
            _tile_size = _mapInfo.param.tile_size;
        }
        return _tile_size;
    }

    //把格子坐标转换成屏幕坐标
    public Point getPPosByGPos(int gridX, int gridY)
    {
        // Returns the pixel centre of a cell: with tile_size 32, cell (2,3) maps to (80,112).
        if (_mapInfo != null)
        {
            return new Point(gridX * _mapInfo.param.tile_size + _mapInfo.param.tile_size / 2,
            gridY * _mapInfo.param.tile_size + _mapInfo.param.tile_size / 2);
        }

        return new Point(0, 0);
    }
    /// <summary>
    /// Integer division floors, so with tile_size 32, pixel (80,112) gives back cell (2,3). It
    /// reads _mapInfo without a null check.
    /// </summary>
    public Point getGPosByPPos(int pixelX, int pixelY)
    {
        return new Point(pixelX / _mapInfo.param.tile_size, pixelY / _mapInfo.param.tile_size);
    }

    /// <summary>
    /// Removes and returns the root of the heap. The last element is held in val, the root moved
    /// into the last slot, and the hole walks down to a leaf by always taking the better child; val
    /// is then pushed up from that hole, and the former root in the last slot is what Pop returns.
    /// With two or fewer elements no reordering is done.
    /// </summary>
    public static T pop_priority_queue<T>(List<T> queue)
    {
        int count = queue.Count - 1;

        if(count > 1)
        {
            int hole = 0;
            int down = 2 * hole + 2;
            T val = queue[count];
            queue[count] = queue[0];
            for (; down < count; down = 2 * down + 2)
            {
                // choose left or right child
                if (_OpenGrids_compfunc(queue[down] as MapNode, queue[(down) - 1] as MapNode))
                    --down;
                // percolate
                queue[hole] = queue[down];
                hole = down;
            }

            // When down equals count the hole has only a left child, at count-1, which moves up to
            // fill it.
            if (down == count)
            {	// only child at bottom, off-center
                queue[hole] = queue[(count) - 1];
                hole = count - 1;
            }
            _push_heap<T>(queue, hole, val);
        }

        return queue.Pop<T>();
    }

    /// <summary>
    /// Adds val at the end and moves it up into place; a queue that held only val needs no move.
    /// </summary>
    public static void push_priority_queue<T>(List<T> queue, T val)
    {
        queue.Push<T>(val); // O(1)
        int n_size = queue.Count - 1;

        if (n_size <= 0)
            return;

        _push_heap<T>(queue, n_size, val);
    }


    /// <summary>
    /// Moves parents down while they rank worse than val, then writes val into the hole left
    /// behind. Ranking follows _OpenGrids_compfunc: lower F first, and then lower H.
    /// </summary>
    private static void _push_heap<T>(List<T> queue, int hole, T val)
    {
        for (int parent = (hole - 1) / 2; 0 < (hole) && _OpenGrids_compfunc(queue[parent] as MapNode, val as MapNode); hole = parent, parent = ((hole) - 1) / 2)
        {	// hole greater than top, percolate up
            queue[hole] = queue[parent];
        }
        queue[hole] = val;
    }


    /// <summary>
    /// Searches with the current map's cross point table; returns null when no map is loaded.
    /// </summary>
    public List<MapNode> findPath(Point start, Point end, List<MapNode> cachePath = null)
    {
        if (_mapInfo != null)
        {
            return _findPath(start, end, _crossPointObj, cachePath);
        }
        return null;
    }

    /// <summary>
    /// A* over the grid, with 8 neighbours per cell. A straight step costs 1 and a diagonal 2, and
    /// either costs 1 more when it turns away from the direction the node was entered from; H is
    /// the Manhattan distance. The search stops as soon as the end cell is first added to the open
    /// list, not when it is expanded. The returned path runs from the end back to the start and
    /// includes both. It is null when no walkable end or no route exists, and empty when the start
    /// is the end.
    /// </summary>
    public List<MapNode> _findPath(Point start, Point end, Variant crossPointObj, List<MapNode> cachePath = null)
    {
        Open_Grids.Clear();
        Open_Grids_map.Clear();
        Grids_hex_mark.Clear();
        _crossPointArr.Clear();
        index = 0;
        // An unwalkable target is replaced by the walkable cell nearest to it on the line toward
        // the start.
        if (!IsWalkAble(end.x, end.y))
        {
            end = _getWalkabelEnd(start, end);
            if (end == null)
            {
                return null;
            }
        }
        if (start.x == end.x && start.y == end.y)
        {
            return new List<MapNode>();
        }
        uint mapwidth = _mapInfo.param.width;
        uint mapheight = _mapInfo.param.height;
        // The start node is a new object rather than a pooled one, so it is never overwritten by
        // pool reuse.
        MapNode startNode = new MapNode();
        startNode.x = (int)start.x;
        startNode.y = (int)start.y;
        startNode.parent = null;
        startNode.G = 0;
        startNode.H = 0;
        startNode.F = 0;
        startNode.isCorner = false;
        startNode.tile_idx = 0;
        Open_Grids.Add(startNode);

        MapNode result = null;
        int row = 0;
        int column = 0;

        while (Open_Grids.Count > 0)
        {
            // Takes the open node with the lowest F, breaking ties by lower H, and closes its
            // cell.
            MapNode cur_node = pop_priority_queue<MapNode>(Open_Grids);
            int cur_hex = (cur_node.y << 8) | (cur_node.x & 0xff);

            if(Grids_hex_mark.ContainsKey(cur_hex))
            {
                Grids_hex_mark[cur_hex] = 1;
            }
            else
            {
                Grids_hex_mark.Add(cur_hex, 1);
            }

            // Scans the 3x3 block around the current node; the centre cell is already closed and
            // so is skipped.
            for (row = 0; row < 3; row++)
            {
                int y = cur_node.y + row - 1;
                if (y < 0 || y >= mapheight)
                {
                    continue;
                }
                int y_hex = y << 8;

                for (column = 0; column < 3; column++)
                {
                    int x = cur_node.x + column - 1;
                    if (x < 0 || x >= mapwidth)
                    {
                        continue;
                    }

                    int hex_value = y_hex | (x & 0xff);

                    if(Grids_hex_mark.ContainsKey(hex_value))
                    {
                        continue;
                    }

                    // Cells that are marked blocked in the collide table, or that lie in any block
                    // zone, are closed at once so they are never tested again.
                    if (
                        (_CollideInfoEx.ContainsKey(hex_value) && _CollideInfoEx[hex_value] == 1) 
                        || (_BlockZoneInfo.ContainsKey(hex_value) && _BlockZoneInfo[hex_value] > 0))
                    {
                        if(Grids_hex_mark.ContainsKey(hex_value))
                        {
                            Grids_hex_mark[cur_hex] = 1;
                        }
                        else
                        {
                            Grids_hex_mark.Add(hex_value, 1);
                        }
                        continue;
                    }

                    uint step = (uint)(cur_node.G + 1);
                    bool is_corner_move = false;

                    if (cur_node.x != x && cur_node.y != y)
                    {
                        step = (uint)(cur_node.G + 2);// step cost for corner movement
                        is_corner_move = true;
                    }

                    if (cur_node.parent != null)
                    {
                        // getDirection returns one bit flag per direction, so comparing the two
                        // values tells whether this step turns. Example: entering from the left
                        // (flag 1) and then stepping down-right (flag 16) adds 1 to the cost.
                        int direction1 = getDirection(cur_node.parent.x, cur_node.parent.y, cur_node.x, cur_node.y);
                        int direction2 = getDirection(cur_node.x, cur_node.y, x, y);
                        if (direction1 != direction2)
                        {
                            step += 1;
                        }
                    }

                    uint H = (uint)(Math.Abs(y - end.y) + Math.Abs(x - end.x));
                    uint F = step + H;

                    // A cheaper route to an open cell rewrites that node's cost and parent in
                    // place.
                    if (Open_Grids_map.ContainsKey(hex_value))
                    {
                        MapNode attr = Open_Grids_map[hex_value];
                        if (F < attr.F || (F == attr.F && H < attr.H))
                        {
                            attr.F = F;
                            attr.H = H;
                            attr.G = step;
                            attr.parent = cur_node;
                            attr.isCorner = is_corner_move;
                            attr.tile_idx = (uint)hex_value;
                        }
                    }
                    else
                    {
                        MapNode attr = getNode(index);
                        index++;
                        attr.x = x;
                        attr.y = y;
                        attr.parent = cur_node;
                        attr.G = step;
                        attr.H = H;
                        attr.F = F;
                        attr.isCorner = is_corner_move;
                        attr.tile_idx = (uint)hex_value;

                        Open_Grids_map.Add(hex_value, attr);

                        push_priority_queue<MapNode>(Open_Grids, Open_Grids_map[hex_value]);

                        // Only the x key of crossPointObj is checked, so any cell in a column that
                        // has a cross point is recorded.
                        if (crossPointObj != null && crossPointObj.ContainsKey(x))
                        {
                            _crossPointArr.Add(new Point(x, y));
                        }

                        if (x == end.x && y == end.y)
                        {
                            result = Open_Grids_map[hex_value];
                            break;
                        }
                    }
                }

                if (result != null)
                {
                    break;
                }
            }

            if (result != null)
            {
                break;
            }
        }

        if (result == null)
        {
            return null;
        }

        // Each path node is a fresh copy, but its parent still refers to a pooled node that the
        // next search will reuse.
        if (cachePath == null)
        {
            List<MapNode> path = new List<MapNode>();
            while (result != null)
            {
                MapNode newNode = new MapNode();
                newNode.x = result.x;
                newNode.y = result.y;
                newNode.parent = result.parent;
                newNode.isCorner = result.isCorner;
                path.Add(newNode);
                result = result.parent;
            }
            index = 0;
            return path;
        }
        else
        {
            // The caller's list is cleared and refilled, then returned, so the caller can reuse
            // one list across searches.
            int i = 0;
            cachePath.Clear();
            while (result != null)
            {
                MapNode newNode = new MapNode();
                newNode.x = result.x;
                newNode.y = result.y;
                newNode.parent = result.parent;
                newNode.isCorner = result.isCorner;
                cachePath.Add(newNode);
                result = result.parent;
                i++;
            }
            return cachePath;
        }
    }

    /// <summary>
    /// True when g1 ranks no better than g2: higher F, or equal F with equal or higher H. Example:
    /// F 5/H 2 against F 5/H 3 gives false, so g1 ranks first.
    /// </summary>
    private static bool _OpenGrids_compfunc(MapNode g1, MapNode g2)
    {
        if (g1.F < g2.F)
        {
            return false;
        }
        if (g1.F == g2.F && g1.H < g2.H)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the collide and cover tables from the grid data, which is stored row-major (index =
    /// y * width + x). The attribute bits sit above bit 12 of each tile value: bit 0 means blocked
    /// and bit 1 means covered. A tile of 0x3005 therefore stores 1 as collide and 2 as cover.
    /// Cells with no grid data get no entry.
    /// </summary>
    private void _initCollide()
    {
        if (_mapInfo == null)
        {
            return;
        }

        _CollideInfoEx.Clear();
        _CoverInfoEx.Clear();

        for (int ix = 0; ix < _mapInfo.param.width; ix++)
        {
            for (int iy = 0; iy < _mapInfo.param.height; iy++)
            {
                int idx = iy * (int)_mapInfo.param.width + ix;
                int tile_id = _get_tile_id(idx);
                if (tile_id < 0)
                {
                    continue;
                }

                int attr = (int)(tile_id >> 12);
                _CollideInfoEx.Add(iy << 8 | ix & 0xff, attr & 0x01);//阻挡
                _CoverInfoEx.Add(iy << 8 | ix & 0xff, attr & 0x02);//遮挡
            }
        }
    }

    /// <summary>
    /// Returns -1 for an index outside the grid data, which _initCollide takes as no tile.
    /// </summary>
    private int _get_tile_id(int idx)
    {
        List<ushort> grid_data_ary = _mapInfo.gridData;
        if (idx >= grid_data_ary.Count || idx < 0)
        {
            return -1;
        }
        return grid_data_ary[idx];
    }

    /// <summary>
    /// A cell inside the map is walkable unless its collide entry is 1 or it lies in a block zone.
    /// A cell with no collide entry counts as walkable.
    /// </summary>
    public bool IsWalkAble(int x, int y, bool turn = false)
    {
        if (_mapInfo == null)
        {
            return false;
        }
        if (x < 0 || x >= _mapInfo.param.width || y < 0 || y >= _mapInfo.param.height)
        {
            return false;
        }
        if (_CollideInfoEx.ContainsKey(y << 8 | (x & 0xff)))
        {
            int attr = _CollideInfoEx[y << 8 | (x & 0xff)];
            if (attr == 1) //阻挡
            {
                return false;
            }
        }

        if (_BlockZoneInfo.ContainsKey(y << 8 | (x & 0xff)) && _BlockZoneInfo[y << 8 | (x & 0xff)] > 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Walks from end toward start and returns the first walkable cell, or null if no cell is
    /// found. The start cell itself is never tested.
    /// </summary>
    public Point _getWalkabelEnd(Point start, Point end)
    {
        // Each probe sits at the fraction i/step of the way from end to start, truncated to whole
        // cells. For start (0,0) and end (4,2), step is 4 and the probes are (4,2), (3,1), (2,1)
        // and (1,0). When start equals end, step is 0 and the result is null.
        int sub_x = start.x - end.x;
        int sub_y = start.y - end.y;
        double step = Math.Max(Math.Abs(sub_x), Math.Abs(sub_y));
        Point newEnd = null;
        for (uint i=0; i < step; i++)
        {
            int ex = (int)(end.x + sub_x * (i / step));
            int ey = (int)(end.y + sub_y * (i / step));
            if (IsWalkAble(ex, ey))
            {
                newEnd = new Point(ex, ey);
                break;
            }
        }
        return newEnd;
    }

    /// <summary>
    /// A rectangle of blocked cells, with left and top included and right and bottom excluded.
    /// </summary>
    public class BlockZone
    {
        public int id;
        public int top;
        public int bottom;
        public int left;
        public int right;
    }

    /// <summary>
    /// Rebuilds the blocked-cell table from scratch as the union of all zones. Overlapping zones
    /// mark a cell only once, and removing one zone does not unblock cells that another zone still
    /// covers.
    /// </summary>
    private void _calcBlockZoneInfo()
    {
        _BlockZoneInfo.Clear();
        var itr = _BlockZones.GetEnumerator();
        while(itr.MoveNext())
        {
            var data = itr.Current.Value;
            int col;
            int row;
            for (col = data.left; col < data.right; col++)
            {
                for (row = data.top; row < data.bottom; row++)
                {
                    if(!_BlockZoneInfo.ContainsKey(row << 8 | 0xff & col))
                     _BlockZoneInfo.Add(row << 8 | 0xff & col, 1);
                }
            }
        }
        itr.Dispose();
    }

    /// <summary>
    /// A zone whose id is already stored replaces the stored one.
    /// </summary>
    public void addBlockZone(List<BlockZone> data)
    {
        for (int i = 0; i < data.Count; ++i)
        {
            _BlockZones[data[i].id] = data[i];
        }

        _calcBlockZoneInfo();
    }

    /// <summary>
    /// Ids that are not stored are ignored.
    /// </summary>
    public void rmvBlockZone(List<BlockZone> data)
    {
        for (int i = 0; i < data.Count; ++i)
        {
            var info = data[i];
            if (!_BlockZones.ContainsKey(info.id))
                continue;

            _BlockZones.Remove(info.id);
        }
        _calcBlockZoneInfo();
    }

    public void clearBlockZone()
    {
        _BlockZones.Clear();
        _calcBlockZoneInfo();
    }

    /// <summary>
    /// Mirrors a position using the map's width and height measured in tiles. The x result is taken
    /// from height and the y result from width. With height 640 and tile_size 32, x 3 maps to 17.
    /// </summary>
    public Point getServerPos(float x, float y)
    {
        if (_mapInfo != null)
        {
            return new Point(_mapInfo.param.height / _mapInfo.param.tile_size - x,
            _mapInfo.param.width / _mapInfo.param.tile_size - y);
        }
        else
        {
            return new Point(x, y);
        }
    }

    /// <summary>
    /// Returns a bit flag for the step direction: 1 or 4 along x, 2 or 8 along y, and 16, 32, 64 or
    /// 128 for the diagonals. A zero step returns 4.
    /// </summary>
    private int getDirection(int fx, int fy, int tx, int ty)
    {
        int x = tx - fx;
        int y = ty - fy;
        int dir = 0;
        if (y == 0)
        {
            dir = x <= 0 ? 4 : 1;
        }
        else if (x == 0)
        {
            dir = y <= 0 ? 8 : 2;
        }
        else if (x > 0 && y > 0)
        {
            dir = 16;
        }
        else if (x > 0 && y < 0)
        {
            dir = 128;
        }
        else if (x < 0 && y > 0)
        {
            dir = 32;
        }
        else if (x < 0 && y < 0)
        {
            dir = 64;
        }
        return dir;
    }

    /// <summary>
    /// Resets every map's visit depth to 0 and then walks from the start map with depth 1.
    /// </summary>
    private void DFSTraverse(uint start_map_id, uint dest_map_id)
    {
        if (visited == null)
        {
            visited = new Dictionary<uint, int>();
        }
        var menum = LoadConfigManager.svrMapConfig.simpleMapConfig.GetEnumerator();
        while (menum.MoveNext())
        {
            if (visited.ContainsKey((uint)menum.Current.Key))
            {
                visited[(uint)menum.Current.Key] = 0;
            }
            else
            {
                visited.Add((uint)menum.Current.Key, 0);
            }
        }
        menum.Dispose();
        DFS(start_map_id, dest_map_id, 0+1);
    }
    private Dictionary<uint, int> visited;
    /// <summary>
    /// Records in visited the depth at which each map is reached, and writes the caller's map id
    /// into that map's config entry as its parent. A map is entered again when it is unvisited or
    /// when a shorter route to it is found, so each parent ends up on a shortest known route. The
    /// start map gets parent 0, which get_map_path uses as the stop marker.
    /// </summary>
    private void DFS(uint start_map_id, uint dest_map_id, uint length, uint parent_id = 0)
    {
        visited[start_map_id] = (int)length;
        mapsInfo start_map = LoadConfigManager.svrMapConfig.simpleMapConfig[(ushort)start_map_id];
        start_map.parent = parent_id;
        if(start_map_id == dest_map_id)
        {
            return;
        }
        List<ushort> links_ary = new List<ushort>(start_map.links);

        // On the current map, a temporary link that leads to the destination is added as a direct
        // link.
        if (currentId == start_map_id)
        {
            //temporary tl link
            for (int i = 0; i < _tmpLinks.Count; i++)
            {
                if (dest_map_id == _tmpLinks[i].data.goto_pos)
                {
                    links_ary.Add((ushort)dest_map_id);
                }
            }
        }
        for (int i = 0; i < links_ary.Count; i++)
        {
            ushort map_id = links_ary[i];
            if (visited[map_id] == 0 || visited[map_id] > length + 1)
            {
                DFS(map_id, dest_map_id, length + 1, start_map_id);
            }
        }
    }

    /// <summary>
    /// Returns the first link whose cell is within one cell of the given cell in each axis,
    /// checking static links before temporary ones; returns null otherwise.
    /// </summary>
    public LinkInfo get_map_link(int grid_x, int grid_y)
    {
        if (_mapInfo == null)
        {
            return null;
        }
        int i = 0;
        int link_len = _mapInfo.Link.Count;
        if (link_len > 0)
        {
            for (i = 0; i < link_len; i++)
            {
                if (Math.Abs(_mapInfo.Link[i].x - grid_x) < 2 && Math.Abs(_mapInfo.Link[i].y - grid_y) < 2)
                {
                    return _mapInfo.Link[i];
                }
            }
        }
        //临时传送门
        link_len = _tmpLinks.Count;
        if (link_len > 0)
        {
            for (i = 0; i < link_len; i++)
            {
                if (Math.Abs(_tmpLinks[i].data.x - grid_x) < 2 && Math.Abs(_tmpLinks[i].data.y - grid_y) < 2)
                {
                    return _tmpLinks[i].data;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Static links come first, then temporary ones; the list is new, but its elements are the
    /// stored LinkInfo objects.
    /// </summary>
    public List<LinkInfo> GetAllLinks()
    {
        List<LinkInfo> arr = new List<LinkInfo>();
        int i = 0;
        if (_mapInfo != null && _mapInfo.Link.Count > 0)
        {
            for (i = 0; i < _mapInfo.Link.Count; i++)
            {
                arr.Add(_mapInfo.Link[i]);
            }
        }
        for (i = 0; i < _tmpLinks.Count; i++)
        {
            arr.Add(_tmpLinks[i].data);
        }
        return arr;
    }

    #endregion
    /// <summary>
    /// A temporary link together with the server time, in seconds, at which it was added.
    /// </summary>
    public class linkData
    {
        public LinkInfo data;
        public uint ctm;
    }


    public void AddMapsTempObj(NetSocket.Request.s2c_add_npcs msg)
    {
        addMapsTempObjImpl(msg);
    }

    protected List<NetSocket.Request.s2c_add_npcs> _waitAddMapTempObjs = new List<NetSocket.Request.s2c_add_npcs>();

    /// <summary>
    /// Applies one server message in this order: NPCs, links, block zones, triggers, map state.
    /// </summary>
    protected void addMapsTempObjImpl(NetSocket.Request.s2c_add_npcs data)
    {
        if (data.npcs != null)
        {
            AddTempNpcs(data.npcs);
        }
        if (data.links != null)
        {
            AddTempLinks(data.links);
        }

        if (data.blockzone > 0)
        {
            if (data.bzadd != null)
            {
                // A single all-zero zone record only sets SkillMonsterTrigger and returns, so
                // removals, triggers and map state in the same message are not applied.
                if (data.bzadd.Count == 1 && data.bzadd[0].id == 0
                && data.bzadd[0].left == 0 && data.bzadd[0].right == 0
                && data.bzadd[0].top == 0 && data.bzadd[0].bottom == 0)
                {
                    SkillMonsterTrigger = true;
                    return;
                }
                addBlockZone(data.bzadd);
            }

            if (data.bzrmv != null)
            {
                rmvBlockZone(data.bzrmv);
            }

        }

        if (data.tmtrigs != null)
        {
            GameDataManager.levelData.SetTmtrigArr(data.tmtrigs);
        }

        if (data.kmtrigs != null)
        {
            GameDataManager.levelData.SetKillMonTrigs(data.kmtrigs);
        }

        if (data.km_mid > 0)
        {
            GameDataManager.levelData.OnKillTrigMon(data.km_mid);
        }

        if (data.mapstatadd != null)
        {
            AddMapstat(data.mapstatadd);
        }
        if (data.mapstatrmv != null)
        {
            RemoveMapstat(data.mapstatrmv);
        }
    }

    public void AddMapstat(List<mapstatadd> addData)
    {
    }

    public void RemoveMapstat(List<mapstatrmv> rmvData)
    {
    }


    /// <summary>
    /// Every NPC in the batch gets the same creation time from the app timer.
    /// </summary>
    public void AddTempNpcs(List<NpcsInfo> npcDatas)
    {
         int ctm = APP.Instance.timer.getTimer();
        for (int i = 0; i < npcDatas.Count; i++)
        {
            NpcsInfo data = npcDatas[i];
            Map_npcInfo npc = new Map_npcInfo();
            npc.nid = data.npc_id;
            npc.nr = data.nr;
            npc.x = (ushort)data.npc_x;
            npc.y = (ushort)data.npc_y;
            npc.ctm = ctm;
            NpcManager.Instance.AddNPC(npc);
        }
    }

    /// <summary>
    /// Temporary links that already have a spawned particle, matched by cell; cleared by
    /// _clearCurMap.
    /// </summary>
    private List<linkData> _addLinkData = new List<linkData>(6);

    public void AddTempLinks(List<LinkInfo> linkDatas)
    {
        // Server time in milliseconds, converted to whole seconds.
        uint ctm = (uint)NetSocket.Connection.cur_server_ms_tm / 1000;
        for (int i = 0; i < linkDatas.Count; i++)
        {
            linkData data = new linkData();
            data.data = linkDatas[i];
            data.ctm = ctm;

            _tmpLinks.Add(data);
        }
        // While a map change is in progress no effect is started; the links are still stored.
        if (!SystemManager.IsChangingMap)
        {
            StartCoroutine(AddTempLinkEffect());
        }
    }

    /// <summary>
    /// Spawns the configured "delivery" particle at each temporary link whose cell is not yet in
    /// _addLinkData, and records those links there. Ends at once when no new cell is found.
    /// </summary>
    public IEnumerator AddTempLinkEffect()
    {
        string particlename = LoadConfigManager.clientGeneralConfig.GetCommonConf("delivery")._str;
        List<Vector2> poss = new List<Vector2>();
        List<int> mapIds = new List<int>();
        for (int i = 0; i < _tmpLinks.Count; i++)
        {
            bool isFind = false;
            for (int j = 0; j < _addLinkData.Count; j++)
            {
                if (_tmpLinks[i].data.x == _addLinkData[j].data.x && _tmpLinks[i].data.y == _addLinkData[j].data.y)
                {
                    isFind = true;
                    break;
                }
            }
            if (!isFind)
            {
                Vector2 pos = new Vector2((float)_tmpLinks[i].data.x, (float)_tmpLinks[i].data.y);
                poss.Add(pos);
                mapIds.Add((int)_tmpLinks[i].data.goto_pos);
                _addLinkData.Add(_tmpLinks[i]);
            }
        }
        if (poss.Count == 0)
        {
            yield break;
        }
        yield return StartCoroutine(GameManager.terrainWorldManager.AddSceneParticle(particlename, poss, mapIds));
    }

    /// <summary>
    /// Looks up only the NPCs from the map config, not those added through AddTempNpcs.
    /// </summary>
    public Map_npcInfo get_NPC(int npcid)
    {
        if (_mapInfo != null)
        {
            for (int i = 0; i < _mapInfo.Npc.Count; i++)
            {
                if (npcid == _mapInfo.Npc[i].nid)
                {
                    return _mapInfo.Npc[i];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns map ids from the destination back to the current map. It runs the traversal first
    /// and then follows the parent ids written into the map config, stopping at parent 0 or at a
    /// map missing from the config.
    /// </summary>
    public List<uint> get_map_path(uint dest_map_id)
    {
        List<uint> path = new List<uint>();

        if (currentId == dest_map_id)
        {
            path.Add(dest_map_id);
            return path;
        }

        DFSTraverse(currentId, dest_map_id);
        uint last_map_id = dest_map_id;
        while (true)
        {
            path.Add(last_map_id);
            mapsInfo mapinfo = null;
            if (LoadConfigManager.svrMapConfig.simpleMapConfig.ContainsKey((ushort)last_map_id))
            {
                mapinfo = LoadConfigManager.svrMapConfig.simpleMapConfig[(ushort)last_map_id];
            }
            if (mapinfo == null || mapinfo.parent == 0)
            {
                break;
            }
            last_map_id = mapinfo.parent;
        }
        return path;
    }


    /// <summary>
    /// nr 1 to 8 picks one of eight cells range away from grid; any other nr keeps grid itself. If
    /// that cell is blocked, up to maxCount random neighbours are tried. With int arguments
    /// Random.Range never returns its maximum, so each offset is -1 or 0. A draw of grid itself is
    /// redrawn without using up a try.
    /// </summary>
    public Point FindCanMoveGridPosNearBy(Point grid, int nr, int range = 1, int maxCount = 4)
    {
        Point pos = grid;
        if (_mapInfo != null)//检测原始坐标是否可行 不可行的话 随机一个
        {
            if (nr == 1)
            {
                pos = new Point(grid.x + range, grid.y + range);
            }
            else if (nr == 2)
            {
                pos = new Point(grid.x + range, grid.y);
            }
            else if (nr == 3)
            {
                pos = new Point(grid.x + range, grid.y - range);
            }
            else if (nr == 4)
            {
                pos = new Point(grid.x, grid.y - range);
            }
            else if (nr == 5)
            {
                pos = new Point(grid.x - range, grid.y - range);
            }
            else if (nr == 6)
            {
                pos = new Point(grid.x - range, grid.y);
            }
            else if (nr == 7)
            {
                pos = new Point(grid.x - range, grid.y + range);
            }
            else if (nr == 8)
            {
                pos = new Point(grid.x, grid.y + range);
            }
            if (!IsWalkAble(pos.x, pos.y))
            {
                int n = maxCount;
                while (n > 0)
                {
                    float x = UnityEngine.Random.Range(-1, 1);
                    int boss_tmp_pos_x = (int)(grid.x + x);
                    float y = UnityEngine.Random.Range(-1, 1);
                    int boss_tmp_pos_y = (int)(grid.y + y);

                    if (boss_tmp_pos_x == grid.x && boss_tmp_pos_y == grid.y)
                    {

                        continue;
                    }

                    if (IsWalkAble(boss_tmp_pos_x, boss_tmp_pos_y))
                    {
                        // When nr is outside 1 to 8, pos is the same object as grid, so these
                        // writes also change the caller's point.
                        pos.x = boss_tmp_pos_x;
                        pos.y = boss_tmp_pos_y;
                        break;
                    }

                    n--;
                }

            }
        }
        return pos;
    }

    /// <summary>
    /// Returns the config's own list, not a copy.
    /// </summary>
    public List<Map_npcInfo> getNpcs()
    {
        if (_mapInfo != null)
        {
            return _mapInfo.Npc;
        }
        return null;
    }

    /// <summary>
    /// Runs once per manager; the _isInitCrossPoint flag keeps later calls from rebuilding the
    /// table.
    /// </summary>
    protected void _initMapCrossPoint()
    {
        if (_isInitCrossPoint)
        {
            return;
        }
        _isInitCrossPoint = true;
        _mapCrossPoint = new Dictionary<int, Dictionary<int, Variant>>();
        Variant crossPointInfo = LoadConfigManager.svrGeneralConfig.GetCrossCollisionConf();
        if (crossPointInfo != null)
        {
            var itr = crossPointInfo._intDct.GetEnumerator();
            while(itr.MoveNext())
            {
                var point = itr.Current;
                if (!_mapCrossPoint.ContainsKey(point["map"]._int))
                {
                    _mapCrossPoint.Add(point["map"]._int, new Dictionary<int, Variant>());
                }
                _mapCrossPoint[point["map"]._int].Add(point["id"]._int, point);
            }
            itr.Dispose();
        }
    }

    //获取跳转点
    public Variant GetMapCrossPoint(int grid_x, int grid_y)
    {
        // The allowed distance is 2 when the locomotor's isRocker is set and 1 otherwise. A
        // distance of 1 means the cell must match exactly.
        _initMapCrossPoint();
        int range = 2;
        if (!PlayController.Instance.components.locomotor.isRocker)
        {
            range = 1;
        }
        if (_mapCrossPoint.ContainsKey((int)currentId))
        {
            Dictionary<int, Variant> crossPointArr = _mapCrossPoint[(int)currentId];
            var itr = crossPointArr.GetEnumerator();
            while(itr.MoveNext())
            {
                var crosspoint = itr.Current.Value;
                if (Math.Abs(crosspoint["st_x"]._int - grid_x) < range && Math.Abs(crosspoint["st_y"]._int - grid_y) < range)
                {
                    // The enumerator is disposed before the early return as well as after the
                    // loop.
                    itr.Dispose();
                    return crosspoint;
                }
            }
            itr.Dispose();
        }
        return null;
    }

    /// <summary>
    /// Returns the start cells of the current map's cross points as vectors.
    /// </summary>
    public List<Vector2> GetCrossPointsPos()
    {
        _initMapCrossPoint();
        List<Vector2> pos = new List<Vector2>();
        if (_mapCrossPoint.ContainsKey((int)currentId))
        {
            Dictionary<int, Variant> crossPointArr = _mapCrossPoint[(int)currentId];
            var itr = crossPointArr.GetEnumerator();
            while (itr.MoveNext())
            {
                var crosspoint = itr.Current.Value;
                pos.Add((new Vector2((float)crosspoint["st_x"]._int, (float)crosspoint["st_y"]._int)));
            }
        }
        return pos;
    }

    /// <summary>
    /// Returns the live list, which the next search clears and refills.
    /// </summary>
    public List<Point> GetPathPoint()
    {
        return _crossPointArr;
    }

    /// <summary>
    /// Calls onFin at once and then yields one frame; it does no other work.
    /// </summary>
    public IEnumerator onMapChangeBegin(uint newMapID, uint iid, Action onFin)
    {
        onFin();
        yield return null;
    }


    /// <summary>
    /// 根据是否切换场景 以及地图id 清理地图数据
    /// </summary>
    /// <param name="currentmapId"></param>
    /// <param name="ChangeScene"></param>
    public void RemoveMapObject(uint currentmapId, bool ChangeScene = true)
    {
        // Camera effects and the direction display are removed only when the scene changes.
        if (ChangeScene)
        {
            TerrainWorldManager.RemoveCameraEff(currentmapId);
            DirParticleShow.Instance.DestroyDir();
        }

        PlayerManager.Instance.RemoveSelectRoot(0);
        PlayerManager.Instance.ClearAllDelayAction();
        DestroyAllControllers(ChangeScene);
    }

    public void CleanMapRelRes(bool ChangeScene)
    {
        //清理GameManager里和map相关的的资源
        if (ChangeScene)
        {
            AssetBundles.AssetBundleManagerNew.ReleaseMapRelevantBundle();
            GameManager.Instance.ClearMapReliedCaches();
        }
    }

    /// <summary>
    /// Remote players and monsters are always disposed; NPCs are disposed only when the scene
    /// changes.
    /// </summary>
    public void DestroyAllControllers(bool ChangeScene = true)
    {
        RemotePlayerManager.Instance.Dispose();

        MonsterManager.Instance.Dispose();

        if (ChangeScene)
        {
            NpcManager.Instance.Dispose();
        }
    }

    /// <summary>
    /// Builds _crossPointObj as a table by start x and then start y, which _findPath reads through
    /// findPath. Each point is also appended to _crossPointArr.
    /// </summary>
    public void _onPrepareMapConfFin(NetSocket.Request.s2c_ret_map_change data)
    {
        currentId = data.mapid;
        _initMapCrossPoint();
        if (_mapCrossPoint.ContainsKey((int)currentId))
        {
            Dictionary<int, Variant> crossPointInfo = _mapCrossPoint[(int)currentId];
            _crossPointObj = new Variant();
            if(!_crossPointObj.isIntkeyDct)
            {
                _crossPointObj.setToIntkeyDct();
            }
            _crossPointObj.setToIntkeyDct();
            var itr = crossPointInfo.GetEnumerator();
            while(itr.MoveNext())
            {
                Variant point = itr.Current.Value;
                _crossPointArr.Add((Point)point);
                if (!_crossPointObj.ContainsKey(point["st_x"]._int))
                {
                    _crossPointObj[point["st_x"]._int] = new Variant();
                    if(!_crossPointObj[point["st_x"]._int].isIntkeyDct)
                    {
                        _crossPointObj[point["st_x"]._int].setToIntkeyDct();
                    }
                }
                _crossPointObj[point["st_x"]._int][point["st_y"]._int] = point;
            }
            itr.Dispose();
        }
    }

    /// <summary>
    /// Clearing _addLinkData lets particles be spawned again for links added after this call.
    /// </summary>
    public void _clearCurMap()
    {
        _tmpLinks.Clear();
        _addLinkData.Clear();
    }
}
