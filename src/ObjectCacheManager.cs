using UnityEngine;

/// <summary>
/// Pool of loaded models and effects, so a map's monsters and skills spawn without a load. Its
/// loads go through the asset-bundle loader, which yields blank art here, so the pool stays
/// empty: SpawnByModelID answers null and the caller loads the model itself.
/// </summary>
public class ObjectCacheManager : MonoBehaviour
{
	/// <summary>
	/// Loads still running; the map entry waits for 0.
	/// </summary>
	public int cachingObjNum;

	public GameObject SpawnByModelID(CacheType type, int modelId)
	{
		return null;
	}

	public void CacheMonster(uint resId, int count, bool isForIns, bool isSingle)
	{
	}

	public void CacheMonsterSkillRes(uint resId, int count, bool isForIns, bool isSingle)
	{
	}

	public void CachePlayerSkillRes(uint resId, int count, bool isForIns, bool isSingle)
	{
	}

	public void CachePlayerSkillEffect(int carr, int camp, int count)
	{
	}

	public void DispawnAllAudio()
	{
	}
}
