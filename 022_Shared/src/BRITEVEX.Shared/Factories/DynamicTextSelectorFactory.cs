/*
 * Creates a DynamicTextSelector from a singular and a plural text form and returns it behind its
 * interface.
 */
using BRITEVEX.FeatureMachineCommon.Common.Utils;

namespace BRITEVEX.FeatureMachineCommon.Bootstrap.Factories {
    public class DynamicTextSelectorFactory : IDynamicTextSelectorFactory {
        public IDynamicTextSelector Create(string singularForm, string pluralForm) {
            return new DynamicTextSelector(singularForm, pluralForm);
        }
    }
}
