/*
 * Deletes a file if present and swallows I/O and access-denied errors, so the call doesn't throw
 * for them; other exceptions still propagate.
 */
using System;
using System.IO;

namespace Core.Storage
{
    public static class FileExtensions
    {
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
