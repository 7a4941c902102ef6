/// <summary>A monster or boss on the map: its monster id (mid), whether it speaks lines, and
/// whether it is dead or has left. Bosses are marked ObjectType.Boss by whoever spawns them.</summary>
public class MonsterController : BaseController
{
	public int mid;
	public bool Cantalk;
	public bool left;

	void Awake()
	{
		ObType = ObjectType.Monster;
	}

	public bool isDead()
	{
		return ObState == ObjectState.Death;
	}

	/// <summary>True once the monster has left the map (removed by the server).</summary>
	public bool IsLeave()
	{
		return left || IsRemoved;
	}
}
