using UnityEngine;

/// <summary>A dropped item lying on the map (added by DropItemManager): the drop record it shows
/// and its model id; picked up or expired, it is taken off the map.</summary>
public class DropItemController : BaseController
{
	public dropItem dpitem;
	public int modelId;

	/// <summary>Sets the unit up from dpitem once its object is in place.</summary>
	public void UpdateData()
	{
		ObType = ObjectType.DropItem;
		IID = dpitem.dpid;
		MainObject = gameObject;
		CacheTrans = transform;
		CoreModel = gameObject;
		isModelSpawnedOver = true;
		IsInitial = true;
	}

	public void RemoveDropItemFromScene()
	{
		IsRemoved = true;
		Destroy(gameObject);
	}
}
