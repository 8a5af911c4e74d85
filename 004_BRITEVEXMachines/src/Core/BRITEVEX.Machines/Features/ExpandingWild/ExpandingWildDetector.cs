/*
 * Decides whether the expanding-wild feature fires for the current spin response. It collects the
 * icon changes of the response's ICON_REPLACEMENT triggers and keeps only those that turn the
 * configured expanding icon into the configured expanded icon. It then asks ExpandingWildUtil
 * whether the win lines use those icons, passing the combinations flag along.
 */
using System.Linq;
using Linq.Extras;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild
{
    public class ExpandingWildDetector : FeatureDetectorBase
    {
        private readonly int _expandingIcon;
        private readonly int _expandedIcon;
        private readonly bool _combinations;
        public ExpandingWildDetector(int expandingIcon, int expandedIcon, bool combinations = true)
        {
            _expandingIcon = expandingIcon;
            _expandedIcon = expandedIcon;
            _combinations = combinations;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            // For example, with expandingIcon 5 and expandedIcon 12, a change from 5 to 12 is
            // kept, but changes from 5 to 3 or from 7 to 12 are dropped.
            var changes = featureContext.CurrentResponse.FeaturesTrigger
                .ByTriggerType("ICON_REPLACEMENT")
                .GetChangeIconValues()
                .Where(i => i.toIcon == _expandedIcon && i.fromIcon == _expandingIcon)
                .ToList();
            // The && short-circuits, so ExpandingWildUtil is never called when no matching change
            // exists.
            return !changes.IsNullOrEmpty()
                && ExpandingWildUtil.WinLinesContainsExpandingWildIcons(featureContext.CurrentResponse, changes, _combinations);
        }
    }
}
