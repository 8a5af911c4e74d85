/*
 * Immutable snapshot of feature state: whether the feature and a spin are available, and a time to
 * craft as a double.
 */
namespace BRITEVEX.SlotoCardsV2.API.Model
{
    public class WosActivationState
    {
        public WosActivationState(bool isFeatureAvailable, bool isSpinAvailable, double timeToCraft)
        {
            IsFeatureAvailable = isFeatureAvailable;
            IsSpinAvailable = isSpinAvailable;
            TimeToCraft = timeToCraft;
        }

        public bool IsFeatureAvailable { get; }

        public bool IsSpinAvailable { get; }

        public double TimeToCraft { get; }
    }
}
