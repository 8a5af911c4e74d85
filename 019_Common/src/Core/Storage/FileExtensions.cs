using System;
using System.IO;

namespace Core.Storage
{
    public static class FileExtensions
    {
        // Deletes the file if it is there; a file that cannot be deleted (in use, no access) is left as it is.
        public static void DeleteSafe(this IFile file)
        {
            try
            {
                if (file.Exists)
                {
                    file.Delete();
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
