/*
 * String constants for level rush event bus messaging; each value is the same text as its field
 * name, and LevelRushTopic names the topic.
 */
namespace BRITEVEX.LevelRush.API.EventBus
{
    public static class LevelRushEventBus
    {
        public const string LevelRushTopic = "LevelRushTopic";

        public const string LevelRushShowPopupEvent = "LevelRushShowPopupEvent";
        public const string LevelRushSuccessEvent = "LevelRushSuccessEvent";
        public const string LevelRushExpiredEvent = "LevelRushExpiredEvent";
        public const string LevelRushBonusCollectedEvent = "LevelRushBonusCollectedEvent";

        /// <summary>
        /// These two indication names lack the Event suffix used by the four constants above.
        /// </summary>
        public const string LevelRushIndicationClicked = "LevelRushIndicationClicked";
        public const string LevelRushPanelIndicationReady = "LevelRushPanelIndicationReady";
    }
}
