/*
 * Extends IStorage with a settable root directory and a way to derive a storage rooted at one of
 * its subdirectories.
 */
namespace Evtero.Storage
{
    public interface IFileStorage : IStorage
    {
        string RootDirectory { get; set; }

        IFileStorage CreateSubStorage(string directory);
    }
}
