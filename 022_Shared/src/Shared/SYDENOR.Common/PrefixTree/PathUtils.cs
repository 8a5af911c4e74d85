/*
 * Static helpers that turn backslashes into forward slashes and split resource paths into folder
 * and relative parts.
 */
using System.IO;

namespace SYDENOR.Common
{
    public class PathUtils
    {
        public static string GetFolderPath(string resourcePath)
        {
            return NormalizeSlashes(Path.GetDirectoryName(resourcePath));
        }

        public static string NormalizeSlashes(string resourcePath)
        {
            return resourcePath.Replace('\\', '/');
        }

        public static string GetSubPath(string childPath, string parentPath)
        {
            // Drops the first parentPath.Length characters and then trims slashes at both ends, so
            // "res/ui/icon.png" with parent "res" gives "ui/icon.png".
            return childPath.Substring(parentPath.Length).Trim('\\', '/');
        }
    }
}
