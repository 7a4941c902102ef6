/// <summary>A cell of an A* search (MapManager.findPath): its position, costs and the node it was
/// reached from. Paths are lists of these.</summary>
public class MapNode
{
	public int x;
	public int y;
	public uint F;
	public uint G;
	public uint H;
	public MapNode parent;
	public bool isCorner;
	public uint tile_idx;

	/// <summary>Clears the node for reuse from the pool and returns it.</summary>
	public MapNode Dispos()
	{
		x = 0;
		y = 0;
		F = 0;
		G = 0;
		H = 0;
		parent = null;
		isCorner = false;
		tile_idx = 0;
		return this;
	}
}
