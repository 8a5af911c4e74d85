/*
 * Bonus preloader result that carries a mini-game instance and a bonus id.
 */
using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class NewBonusPreloaderResult : BonusPreloaderResultBase
    {
        public MiniGameBaseNewEngine MiniGameInstance;

        public int BonusId;
    }
}
