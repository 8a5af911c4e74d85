/*
 * Turns resource paths into forward-slash form, optionally dropping the file name first.
 */
using System.IO;



namespace SYDENOR.Common.Resources
{
    public class PathUtils
    {
        #region Methods

        public static string GetFolderPath(string resourcePath)
        {
            // A null directory name, which a root or null input yields, makes FixSlashes throw.
            return FixSlashes(Path.GetDirectoryName(resourcePath));
        }

        public static string FixSlashes(string resourcePath)
        {
            return resourcePath.Replace('\\', '/');
        }

        #endregion
    }
}
