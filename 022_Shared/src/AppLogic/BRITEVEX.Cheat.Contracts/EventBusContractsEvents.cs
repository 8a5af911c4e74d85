/*
 * Holds the string names of cheat-panel and social-bonus notifications, so senders and receivers
 * can match on identical text.
 */
namespace BRITEVEX.Cheat.Contracts
{
	internal static class EventBusContractsEvents
	{
		public const string OpenCheatPanelNotification = "OpenCheatPanel";

		public const string SocialBonusWasWonNotification = "SocialBonusWasWon";
		public const string SocialBonusFinishNotification = "SocialBonusFinish";
		public const string SocialBonusGameCantBeStartedNotification = "SocialBonusGameCantBeStarted";
		public const string SocialBonusStepNotification = "SocialBonusStep";
	}
}
