/*
 * Creates a dynamic text selector from a singular and a plural form string.
 */
using BRITEVEX.FeatureMachineCommon.Common.Utils;

namespace BRITEVEX.FeatureMachineCommon.Bootstrap.Factories
{
    public interface IDynamicTextSelectorFactory
    {
        IDynamicTextSelector Create(
            string singularForm,
            string pluralForm);
    }
}
