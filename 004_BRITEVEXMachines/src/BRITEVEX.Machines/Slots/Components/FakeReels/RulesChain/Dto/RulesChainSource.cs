/*
 * Pairs a model with the rule data that is processed alongside it.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto
{
	public class RulesChainSource<T>
	{
		public T Model;

		public IRuleData Data;
	}
}
