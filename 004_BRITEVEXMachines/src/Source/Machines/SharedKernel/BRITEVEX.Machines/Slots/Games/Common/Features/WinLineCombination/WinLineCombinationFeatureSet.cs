/*
 * Assembles the single-engine win-line feature from a detector, a data builder and an action
 * source, giving the detector and the data builder the same filter so both judge combinations by
 * one rule.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination
{
    using System.Collections.Generic;
    using Abstract;
    using Builders.WinLines;
    using Networking.Infos;
    using Contract;

    public class WinLineCombinationFeatureSet : FeatureSetBase
    {
        protected readonly IIconsProvider IconsOnGeneralWin;
        protected readonly int[] SpecialIconsWithSound;
        private readonly IWinLineCombinationFilter _filter;
        private readonly IComparer<CombinationInfo> _sorter;

        public WinLineCombinationFeatureSet(IIconsProvider iconsOnGeneralWin, int[] specialIconsWithSound = null, IWinLineCombinationFilter filter = null, IComparer<CombinationInfo> sorter = null)
        {
            IconsOnGeneralWin = iconsOnGeneralWin;
            SpecialIconsWithSound = specialIconsWithSound;
            _filter = filter;
            _sorter = sorter;
        }

        public override string Id => "Win Lines";

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            // No tall icons are passed here, unlike in the multi-engine set.
            return new DefaultWinLinesFeatureActionSource(SpecialIconsWithSound, null);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            // No line mapping is given, so line ids stay as they are and game field 0 is used.
            return new WinLineCombinationDataBuilder(IconsOnGeneralWin, filter: _filter, sorter: _sorter);
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new WinLineCombinationFeatureDetector(_filter);
        }
    }
}
