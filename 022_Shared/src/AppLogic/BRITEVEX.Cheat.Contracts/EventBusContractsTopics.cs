/*
 * Internal topic strings for the cheat and social bonus channels.
 */
namespace BRITEVEX.Cheat.Contracts
{
	internal static class EventBusContractsTopics
	{
		public const string SMCheatTopic = "BRITEVEX.Cheat";
		public const string SMSocialBonusTopic = "BRITEVEX.SocialBonus";
	}
}
