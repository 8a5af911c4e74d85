/*
 * String constants for event bus notification names and topic names, visible only inside this
 * assembly.
 */
namespace BRITEVEX.Machines.Contracts
{
    /// <summary>
    /// Notification names for top panel and room navigation, engine initialization, start and
    /// disposal, and the big or mega win notice.
    /// </summary>
    internal static class EventBusContractsEvents
    {
        public const string TopPanelBackClickedNotification = "TopPanelBackClicked";
        public const string OpenRoomWithResultNotification = "OpenRoomWithResult";
        public const string BackToRoomNotification = "BackToRoom";
        public const string CloseMachineNotification = "CloseMachine";

        public const string AwaitInitializeEngineNotification = "AwaitInitializeEngine";
        public const string StartByTriggerNotification = "StartByTrigger";
        public const string DisposeEngineNotification = "DisposeEngine";

        public const string UserGotBigMegaWinNotification = "UserGotBigMegaWin";
    }

    /// <summary>
    /// Topic names, each a dot-separated string under one shared prefix.
    /// </summary>
    internal static class EventBusContractsTopics
    {
        public const string SMArenaTopic = "BRITEVEX.Arena";
        public const string SMSocialLiftTopic = "BRITEVEX.SocialLift";
        public const string SMMachinesTopic = "BRITEVEX.Machines";
        public const string SMArtEngineTopic = "BRITEVEX.ArtEngine";
    }
}
