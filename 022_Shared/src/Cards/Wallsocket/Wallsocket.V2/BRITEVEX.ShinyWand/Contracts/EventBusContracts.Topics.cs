namespace BRITEVEX.ShinyWand.Contracts
{
    // ReSharper disable InconsistentNaming
    static class EventBusContractsTopics
    {
        /// <summary>
        /// Gets the value of SM.ShinyWand topic.
        /// </summary>
        public const string SMShinyWandTopic = "SM.ShinyWand";
        
        /// <summary>
        /// Gets the value of SM.SlotoCardsV2 topic.
        /// </summary>
        public const string SMSlotoCardsV2Topic = "SM.SlotoCardsV2";
    }
    // ReSharper enable InconsistentNaming
}
