/*
 * Directory abstraction covering existence, creation, child directories and files, and file
 * listing by pattern.
 */
namespace Core.Storage
{
    public interface IDirectory
    {
        string Path { get; }

        bool Exists();

        void Create();

        IDirectory Subdirectory(string name);

        IFile File(string name);

        IFile[] GetFiles(string pattern);
    }
}
