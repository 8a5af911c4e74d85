/*
 * Picks the singular or plural text for a numeric amount, passing the two forms fixed at
 * construction to StringUtils.HandlePluralAmount, which makes the choice.
 */
using SYDENOR.Common.Utils;
using BRITEVEX.FeatureMachineCommon.Common.Utils;

namespace BRITEVEX.FeatureMachineCommon.Common.Utils
{
    public class DynamicTextSelector : IDynamicTextSelector
    {
        private readonly string _singular;
        private readonly string _plural;

        public DynamicTextSelector(string singularForm, string pluralForm)
        {
            _singular = singularForm;
            _plural = pluralForm;
        }

        public string Resolve(double value)
        {
            return StringUtils.HandlePluralAmount(value, _singular, _plural);
        }
    }
}
