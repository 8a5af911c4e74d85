/*
 * Returns the value supplied at construction on every call and ignores the rule data, so a fixed
 * parameter reaches a handler through the builder interface.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public class SimpleProxyBuilder<T> : AbstractRuleParamsBuilder
    {
        #region  Constructors
        public SimpleProxyBuilder(T replacingIconsSource)
        {
            _replacingIconsSource = replacingIconsSource;
        }
        #endregion
        #region Fields

        private readonly T _replacingIconsSource;

        #endregion

        #region IBuilder
        public override object Build(IRuleData source)
        {
            return _replacingIconsSource;
        }
        #endregion
    }
}
