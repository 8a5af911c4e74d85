/*
 * Builds a package file name from a game id; for example, 42 gives game42.zip.
 */
namespace BRITEVEX.Machines.Load
{
    public static class GamePackageNameFormatter
    {
        public static string GetPackageName(int gameId)
        {
            return string.Format("game{0}.zip", gameId);
        }
    }
}
