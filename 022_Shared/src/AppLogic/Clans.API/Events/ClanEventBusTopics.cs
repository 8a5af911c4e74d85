/*
 * Public topic string used for clan messages.
 */
namespace BRITEVEX.Clans.API.Events
{
	public static class ClanEventBusTopics
	{
		public const string Clan = "BRITEVEX.Clan";
	}
}
