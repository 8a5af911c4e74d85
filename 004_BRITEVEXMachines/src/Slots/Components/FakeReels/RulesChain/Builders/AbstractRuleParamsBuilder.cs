/*
 * Base class for rule params builders, each turning shared rule data into one parameter object.
 */
namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public abstract class AbstractRuleParamsBuilder : IRuleParamsBuilder
    {
        #region IBuilder
        public abstract object Build(Dto.IRuleData source);
        #endregion
    }
}
