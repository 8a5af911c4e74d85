/*
 * Root JSON-mapped game configuration that groups the static reel setup, three spin variants and
 * anticipation settings. GameConfig reads all five sections.
 */
using Evtero.JSON;

namespace BRITEVEX.Machines.Slots.Config.Dto
{
    /// <summary>
    /// Represents a root level of the game config.
    /// </summary>
    public class Config
    {
        [JSONValue(Name = "staticConfig")]
        public StaticConfig staticConfig;
        [JSONValue(Name = "regularSpin")]
        public SpinConfig regularSpin;
        [JSONValue(Name = "freeSpin")]
        public SpinConfig freeSpin;
        [JSONValue(Name = "giftSpin")]
        public SpinConfig giftSpin;
        [JSONValue(Name = "anticipationParameters")]
        public AnticipationParameters anticipationParameters;
    }
}
