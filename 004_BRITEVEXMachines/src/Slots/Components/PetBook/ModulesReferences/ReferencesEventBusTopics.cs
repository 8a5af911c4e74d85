/*
 * Event bus topic names for the pet book and in-game store traffic.
 */
namespace BRITEVEX.Machines.Slots.Components.PetBook.ModulesReferences
{
	public class ReferencesEventBusTopics
	{
		public const string PetBookTopic = "SM.PetBook";
		public const string InGameStoreTopic = "SM.InGameStoreTopic";
	}
}
