/*
 * Event bus topic and one event name for level rush rally; the values match the field names.
 */
namespace BRITEVEX.LevelRushRally.API.EventBus
{
    public static class LevelRushRallyEventBus
    {
        public const string LevelRushRallyTopic = "LevelRushRallyTopic";

        public const string LevelRushRallyBonusCollectedEvent = "LevelRushRallyBonusCollectedEvent";
    }
}
