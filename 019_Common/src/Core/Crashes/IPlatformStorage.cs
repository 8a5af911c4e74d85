/*
 * Declares flat file storage by name: read and write streams, existence checks, listing by pattern
 * and deletion.
 */
using System.IO;

namespace Core.Crashes
{
    public interface IPlatformStorage
    {
        Stream OpenRead(string fileName);

        Stream OpenWrite(string fileName);

        bool Exists(string fileName);

        string[] GetFileNames(string fileNamePattern = null);

        bool Delete(string fileName);
    }
}
