namespace ReelsEngine
{
	/// <summary>Marks the parts of the reel engine that keep the entity cache up to date (ReelEngine, AfterBrakingSystem).</summary>
	public interface IEntityCacheProvider
	{
	}
}
