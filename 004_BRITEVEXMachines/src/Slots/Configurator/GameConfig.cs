/*
 * Wraps the parsed JSON config in the engine's IGameConfig interfaces. The constructor builds one
 * wrapper per section. It passes the static section's spin frame rate and the caller's height
 * resolution to the anticipation and spin wrappers so they can scale speeds. All properties are
 * fixed after construction.
 */
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Config.Dto;

namespace BRITEVEX.Machines.Slots.Config
{
    /// <summary>
    /// Converts all data from configuration in Reels <-> Evtero depended entities.
    /// </summary>
    public class GameConfig : IGameConfig
    {
        public IStaticConfig StaticConfig { get; private set; }
        public IAnticipationConfig AnticipationConfig { get; private set; }
        public ISpinConfig RegularSpinConfig { get; private set; }
        public ISpinConfig FreeSpinConfig { get; private set; }
        public ISpinConfig GiftSpinConfig { get; private set; }

        public GameConfig(Dto.Config config, int heightResolution)
        {
            StaticConfig = new StaticConfig(config.staticConfig);
            // staticConfig must be present, because its frame rate is read here and for each of
            // the three spin wrappers below.
            AnticipationConfig = new AnticipationConfig(config.anticipationParameters, config.staticConfig.spinFramerate, heightResolution);
            RegularSpinConfig = new SpinConfig(config.regularSpin, config.staticConfig.spinFramerate, heightResolution);
            FreeSpinConfig = new SpinConfig(config.freeSpin, config.staticConfig.spinFramerate, heightResolution);
            GiftSpinConfig = new SpinConfig(config.giftSpin, config.staticConfig.spinFramerate, heightResolution);
        }
    }
}
