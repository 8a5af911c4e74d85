/*
 * Reports the feature when any feature state of the current response has type
 * DELAYED_PERSONAL_JACKPOT; a response with no such state, or with no states at all, is not
 * detected.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.DelayPersonalJackpots
{
    public class DelayPersonalJackpotDetector: FeatureDetectorBase
    {
        private const string _type = "DELAYED_PERSONAL_JACKPOT";
        
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            return featureContext.CurrentResponse
                .FeatureStates.Any(f => f.FeatureType == _type);
        }
    }
}
