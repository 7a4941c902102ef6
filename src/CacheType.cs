/// <summary>What the object cache keys an object by.</summary>
public enum CacheType
{
	ResName_Model
}
