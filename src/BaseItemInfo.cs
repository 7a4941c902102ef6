/// <summary>What the server tells of one item: instance id, template id, count, binding and expiry.</summary>
public class BaseItemInfo
{
	public uint id;
	public uint tpid;
	public uint cnt;
	public uint qual;
	public bool bnd;
	public uint expire;
	public uint flvl;
	/// <summary>The equipment's added attribute (its kind shows on the weapon), null when it has none.</summary>
	public AdditionAtt addition_att;

	public class AdditionAtt
	{
		public uint att_id;
	}
}
