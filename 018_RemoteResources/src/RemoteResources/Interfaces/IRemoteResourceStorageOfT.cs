using System.IO;

namespace RemoteResources
{
    /// <summary>
    /// The remote resources' storage of the newer clients: beside the files themselves it reads each downloaded
    /// bundle's description (its version and the least app version it needs) as <typeparamref name="TDescription"/>.
    /// </summary>
    public interface IRemoteResourceStorage<out TDescription>
    {
        Stream OpenRead(string path);

        Stream OpenReadWrite(string path);

        void DeleteFile(string path);

        int GetFileSize(string path);

        long GetAvailableSpace();

        TDescription GetResourceDescription(string path);
    }
}
