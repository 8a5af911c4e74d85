/*
 * Reads one value from the rule data under a fixed key and passes it on only when it is of type T;
 * otherwise it returns null.
 */
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;

namespace BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Builders
{
    public class SimpleParamExtractorBuilder<T> : AbstractRuleParamsBuilder
    {
        #region Fields
        private readonly string _key;
        #endregion

        #region Constructors
        public SimpleParamExtractorBuilder(string key)
        {
            _key = key;
        }
        #endregion

        #region IBuilder
        public override object Build(IRuleData source)
        {
            object result = null;
            if (source != null)
            {
                var value = source.GetDataValue(_key);
                // The is test is false for null, so a missing key and a value of another type both
                // give null.
                if (value is T)
                {
                    result = value;
                }
            }
            return result;
        }
        #endregion
    }
}
