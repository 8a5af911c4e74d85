using BRITEVEX.Machines.MiniGames.Infra;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class NewBonusPreloaderResult : BonusPreloaderResultBase
    {
        public MiniGameBaseNewEngine MiniGameInstance;

        // The newer bonus preloader's: which bonus of the spin the minigame plays.
        public int BonusId;
    }
}
