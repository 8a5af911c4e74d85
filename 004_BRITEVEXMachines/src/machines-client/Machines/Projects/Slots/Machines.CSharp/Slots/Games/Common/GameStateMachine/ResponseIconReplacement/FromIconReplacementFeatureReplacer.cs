/*
 * Restores icons that the server replaced when a feature triggered. The provider extracts
 * replacement infos from the spin response. For each info, the response icon at the same game
 * field, line and reel is located. Its linear Position is converted to grid coordinates, using the
 * number of reels as the column count, and the info's FromIcon is written into that cell.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.IconReplacement.ReplaceIconInfoProviders;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class FromIconReplacementFeatureReplacer : IIconReplacer
    {
        private readonly FeatureTriggerReplaceIconInfoProvider _featureTriggerReplaceIconInfoProvider;

        public FromIconReplacementFeatureReplacer()
        {
            _featureTriggerReplaceIconInfoProvider = new FeatureTriggerReplaceIconInfoProvider();
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            // The replacement infos are recomputed from the response on every call, so nothing is
            // cached between spins.
            var replaceIconInfos = _featureTriggerReplaceIconInfoProvider.CollectIconReplacementInfos(iconReplaceContext.SpinResponse);
            var hasChanges = false;

            foreach (var replaceIconInfo in replaceIconInfos)
            {
                var iconInfo = iconReplaceContext.SpinResponse.Icons
                    .ByGameFields(replaceIconInfo.GameFieldIndex)
                    .ByLines(replaceIconInfo.LineIndex)
                    .ByReels(replaceIconInfo.ReelIndex)
                    .FirstOrDefault();

                // Infos with no matching response icon are skipped silently and do not count as a
                // change.
                if (iconInfo != null)
                {
                    int r, c;

                    // The out value r is used as the reel (outer list) index and c as the row
                    // index. The Position numbering must agree with ViewReels.Count being the
                    // column count.
                    LinearMatrixUtils.GetPositionFromLinearIndex(iconInfo.Position, iconReplaceContext.ViewReels.Count, out r, out c);
                    iconReplaceContext.ViewReels[r][c] = replaceIconInfo.FromIcon;
                    hasChanges = true;
                }
            }

            return hasChanges;
        }
    }
}
