using System.IO;

namespace Core.Crashes
{
    /// <summary>Files of the crash reports, by name.</summary>
    public interface IPlatformStorage
    {
        Stream OpenRead(string fileName);

        Stream OpenWrite(string fileName);

        bool Exists(string fileName);

        /// <summary>Names (without extension) of the files matching the pattern.</summary>
        string[] GetFileNames(string fileNamePattern = null);

        bool Delete(string fileName);
    }
}
