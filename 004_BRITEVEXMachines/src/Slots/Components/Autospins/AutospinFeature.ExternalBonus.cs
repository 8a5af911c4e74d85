/*
 * Adds a fluent setter that stores the external-bonus flag on the feature and returns the same
 * instance, so it can be chained with other setup calls.
 */
namespace BRITEVEX.Machines.Slots.Components.Autospins
{
    public partial class AutospinFeature
    {
        private bool _hasExternalBonus;

        public AutospinFeature WithParams(bool hasExternalBonus)
        {
            _hasExternalBonus = hasExternalBonus;
            return this;
        }
    }
}
