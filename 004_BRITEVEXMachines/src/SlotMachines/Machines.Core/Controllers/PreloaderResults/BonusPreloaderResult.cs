using MinigameEngine.Infrastructure.Configuration;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class BonusPreloaderResult : BonusPreloaderResultBase
    {
        public MiniGameConfiguration Configuration;
    }
}
