/*
 * Event name on the level rush rally bus; nameof makes its value "StateUpdated".
 */
namespace BRITEVEX.LevelRushRally.API.EventBus
{
    public class LevelRushRallyEventBusEvents
    {
        public const string StateUpdated = nameof(StateUpdated);
    }
}
