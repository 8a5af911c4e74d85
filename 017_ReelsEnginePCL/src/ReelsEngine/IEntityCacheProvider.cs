/*
 * Entity cache provider interface that declares no members.
 */
namespace ReelsEngine
{
	public interface IEntityCacheProvider
	{
	}
}
