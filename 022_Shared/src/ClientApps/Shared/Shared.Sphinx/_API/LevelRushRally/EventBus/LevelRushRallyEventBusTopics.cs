/*
 * Event bus topic name; nameof makes its value "LevelRushRally".
 */
namespace BRITEVEX.LevelRushRally.API.EventBus
{
    public class LevelRushRallyEventBusTopics
    {
        public const string Topic = nameof(LevelRushRally);
    }
}
