/*
 * Maps a game id to its package file name, e.g. 7 gives "game7.zip".
 */
namespace BRITEVEX.Arena.Game
{
    public static class GamePackageNameFormatter
    {
        public static string GetPackageName(int gameId)
        {
            return $"game{gameId}.zip";
        }
    }
}
