/*
 * Decides whether the wild-multiplier feature fires for a response.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.WildMultiplierFeature
{
    public class WildMultiplierFeatureDetector : FeatureDetectorBase
    {
        private readonly int _wildIds;

        public WildMultiplierFeatureDetector(int wildIds)
        {
            _wildIds = wildIds;
        }

        /// <summary>
        /// Returns true as soon as any cell of the response combination carries the configured icon
        /// id; Any stops at the first match.
        /// </summary>
        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            //based on combination
            return featureContext.CurrentResponse.Combination.GetAll().ByIconIds(_wildIds).Any();
        }
    }
}
