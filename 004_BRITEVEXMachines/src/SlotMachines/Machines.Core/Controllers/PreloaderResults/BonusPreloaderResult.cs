/*
 * Carries a mini-game configuration, the holder it came from and a mini-game resource manager, on
 * top of the common bonus result fields.
 */
using MinigameEngine.Infrastructure.Configuration;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class BonusPreloaderResult : BonusPreloaderResultBase
    {
        public MiniGameConfiguration Configuration;

        private MiniGameConfigurationHolder _configurationHolder;

        public MiniGameConfigurationHolder ConfigurationHolder
        {
            get { return _configurationHolder; }
            // Setting the holder also sets Configuration from it, or null when the holder is null,
            // so the two match unless Configuration is assigned directly.
            set
            {
                _configurationHolder = value;
                Configuration = value != null ? value.Configuration : null;
            }
        }

        public BRITEVEX.Machines.MiniGames.Infra.MinigameResourceManager XmlMinigameResourceManager;
    }
}
