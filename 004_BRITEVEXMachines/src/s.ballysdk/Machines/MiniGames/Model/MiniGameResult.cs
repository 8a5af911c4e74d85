/*
 * Immutable outcome of a finished mini-game, handed back through IMiniGame.Result.
 */
namespace BRITEVEX.Machines.MiniGames.Infra
{
    public class MiniGameResult
    {
        public readonly bool IsShare;
        public readonly bool IsError;
        public readonly int? IconId;
        public readonly double? WinAmount;

        /// <summary>
        /// Only isShare is required, and the rest default to null or false.
        /// </summary>
        public MiniGameResult(bool isShare, int? iconId = null, double? winAmount = null, bool isError = false)
        {
            IsShare = isShare;
            IconId = iconId;
            WinAmount = winAmount;
            IsError = isError;
        }
    }
}
