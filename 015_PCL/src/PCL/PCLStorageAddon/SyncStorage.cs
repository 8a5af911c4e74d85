/*
 * Opens any path as a SyncDirectory without checking that it exists.
 */
namespace SyncPclStorage.NET {
    public class SyncStorage : ISyncStorage {
        public IDirectory OpenDirectory(string path) => new SyncDirectory(path);
    }
}
