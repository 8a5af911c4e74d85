/*
 * Narrows the base respin detection to the respin that ends the coins-grab round with a payout.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature
{
    public class CoinsGrabEndRespinFeatureDetector : RespinFeatureDetector
    {
        public CoinsGrabEndRespinFeatureDetector(IRespinDetectorCommandFactory respinDetectorCommandFactory) : 
            base(respinDetectorCommandFactory)
        {
        }

        /// <summary>
        /// All three conditions must hold: base detection passes, the respin is finished, and the
        /// win is above zero. For example, a finished respin with WinAmount 0 is not detected.
        /// </summary>
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            return base.CustomDetect(featureContext) && 
                featureContext.CurrentResponse.Respin.IsRespinFinished && 
                featureContext.CurrentResponse.WinAmount > 0;
        }
    }
}
