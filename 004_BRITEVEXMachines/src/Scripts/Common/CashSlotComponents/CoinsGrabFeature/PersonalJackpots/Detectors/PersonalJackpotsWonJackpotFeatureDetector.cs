/*
 * Detects a personal jackpot win only on non-respin responses: some feature trigger must have win
 * type PERSONAL_JACKPOTS, and a respin response is rejected even when such a trigger exists.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.PersonalJackpots
{
    public class PersonalJackpotsWonJackpotFeatureDetector: FeatureDetectorBase
    {
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            return 
                !featureContext.CurrentResponse.Respin.WasRespin 
                && featureContext.CurrentResponse.
                    FeaturesTrigger.Any(f => f.WinType == FeaturesType.PERSONAL_JACKPOTS);
        }
    }
}
