using MinigameEngine.Infrastructure.Configuration;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class BonusPreloaderResult : BonusPreloaderResultBase
    {
        public MiniGameConfiguration Configuration;

        // The newer strategies' form: the read configuration with its reader; Configuration is the same configuration.
        private MiniGameConfigurationHolder _configurationHolder;

        public MiniGameConfigurationHolder ConfigurationHolder
        {
            get { return _configurationHolder; }
            set
            {
                _configurationHolder = value;
                Configuration = value != null ? value.Configuration : null;
            }
        }

        // The newer strategies' form: the bonus's scenes, loaded by the preloader.
        public BRITEVEX.Machines.MiniGames.Infra.MinigameResourceManager XmlMinigameResourceManager;
    }
}
