/*
 * Declares the provider contract that maps a path string to an IDirectory.
 */
namespace SyncPclStorage
{
	public interface ISyncStorage
	{
		IDirectory OpenDirectory (string path);
	}
}
