/*
 * Describes a file-system entry: its name, whether it is a file or directory, hidden flag,
 * absolute path and existence, plus listing children, getting an item by path and deleting itself.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Utils
{
    public interface ILegacyFileSystemItem
    {
        string Name { get; }
        
        bool File { get; }
        
        bool Directory { get; }
        
        bool Hidden { get; }

        string AbsolutePath { get; }

        bool Exists { get; }

        ICollection<ILegacyFileSystemItem> List();

        ILegacyFileSystemItem Path(string path);

        bool Delete();
    }
}
