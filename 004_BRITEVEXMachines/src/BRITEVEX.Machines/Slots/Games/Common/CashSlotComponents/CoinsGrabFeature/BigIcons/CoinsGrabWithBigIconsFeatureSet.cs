/*
 * Extends the coins-grab feature so that icons whose id is in a configured list are handled as big
 * icons. The data builder tags each win info with an IsBigIcon flag. The action source appends
 * "_big" to the name it builds for any flagged win. The sticky-icon list keeps a big-icon id only
 * when it sits at one configured reel and line position. The feature set stores the jackpot map,
 * the big-icon ids and that position, and hands them to a new data builder on each
 * CreateFeatureDataBuilder call.
 */
using System.Collections.Generic;
using Linq.Extras;
using BRITEVEX.Machines.Slots.Components.DataBuilders;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Components.FeatureComponents;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Implementations;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureActionSource;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.CoinsGrabFeature.BigIcons
{
    /// <summary>
    /// Win info that also records whether the winning icon's id is in the big-icon list;
    /// CoinsGrabWithBigIconsFeatureDataBuilder sets the flag and
    /// CoinsGrabWithBigIconsFeatureActionSource reads it.
    /// </summary>
    public class BigIconScatterBucksWinInfos : ScatterBucksWinInfos
    {
        public readonly bool IsBigIcon;
        
        public BigIconScatterBucksWinInfos(double winAmount, bool needShowPopup, int popupIndex, bool isBigIcon) : base(winAmount, needShowPopup, popupIndex)
        {
            IsBigIcon = isBigIcon;
        }
    }

    internal class CoinsGrabWithBigIconsFeatureActionSource : CoinsGrabFeatureActionSource
    {
        protected override string GetNameByPosition(ReelLinePositionIconInfo iconInfo, ScatterBucksWinInfos winInfos)
        {
            // The cast expects winInfos to be produced by
            // CoinsGrabWithBigIconsFeatureDataBuilder.CreateScatterBucksWinInfos, which creates
            // only BigIconScatterBucksWinInfos.
            if (((BigIconScatterBucksWinInfos)winInfos).IsBigIcon)
            {
                // The suffix goes on the end of the base name, so a base name "coin" becomes
                // "coin_big".
                return string.Format("{0}{1}", base.GetNameByPosition(iconInfo, winInfos), "_big");
            }

            return base.GetNameByPosition(iconInfo, winInfos);
        }

        public CoinsGrabWithBigIconsFeatureActionSource() : base(false)
        {

        }
    }

    public class CoinsGrabWithBigIconsFeatureDataBuilder : CoinsGrabFeatureDataBuilder
    {
        /// <summary>
        /// Icon ids treated as big icons; they are matched by linear search with
        /// XEnumerable.IndexOf.
        /// </summary>
        private readonly int[] _bigIconsIndexes;
        /// <summary>
        /// The single reel and line cell at which a big-icon sticky entry is kept by
        /// GetStickyInfos.
        /// </summary>
        private readonly IIconLocation _bigIconPositionInViewReel;

        public CoinsGrabWithBigIconsFeatureDataBuilder(Dictionary<int, int> iconIndexesJackpots, int[] bigIconsIndexes, IIconLocation bigIconPositionInViewReel) : base(iconIndexesJackpots)
        {
            _bigIconsIndexes = bigIconsIndexes;
            _bigIconPositionInViewReel = bigIconPositionInViewReel;
        }

        protected override ScatterBucksWinInfos CreateScatterBucksWinInfos(double prizePool, bool isShowPopup, int popupIndex, ReelLinePositionIconInfo item)
        {
            // IndexOf gives -1 when the id is absent; with ids [7, 8], icon 8 gives index 1, so
            // isBigIcon is true, and icon 5 gives -1, so it is false.
            var isBigIcon = XEnumerable.IndexOf(_bigIconsIndexes, item.IconId) != -1;
            return new BigIconScatterBucksWinInfos(prizePool, isShowPopup, popupIndex, isBigIcon);
        }

        protected override IReadOnlyList<ReelLinePositionIconInfo> GetStickyInfos(IEnumerable<ReelLinePositionIconInfo> stickyIcons)
        {
            var positions = new List<ReelLinePositionIconInfo>();
            foreach (var icon in stickyIcons)
            {
                if ((XEnumerable.IndexOf(_bigIconsIndexes, icon.IconId) == -1) ||
                    ((icon.ReelIndex == _bigIconPositionInViewReel.ReelIndex) &&
                     (icon.LineIndex == _bigIconPositionInViewReel.LineIndex)))
                {
                    positions.Add(icon);
                }
            }
            // The filtered icons are ordered by reel through the base helper before they are
            // returned.
            return SortStickyIconByReel(positions);
        }
    }

    internal class CoinsGrabWithBigIconsFeatureSet : CoinsGrabFeatureSet
    {
        /// <summary>
        /// Jackpot map, big-icon ids and position are held only to be passed to the data builder.
        /// </summary>
        private readonly Dictionary<int, int> _iconIndexFastCashJackpots;
        private readonly int[] _bigIconsIndexes;
        private readonly IIconLocation _bigIconPositionInViewReel;

        public CoinsGrabWithBigIconsFeatureSet(Dictionary<int, int> iconIndexFastCashJackpots, int[] bigIconsIndexes, IIconLocation bigIconPositionInViewReel) : base(false)
        {
            _iconIndexFastCashJackpots = iconIndexFastCashJackpots;
            _bigIconsIndexes = bigIconsIndexes;
            _bigIconPositionInViewReel = bigIconPositionInViewReel;
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            // A new data builder is created on each call, all sharing the same arrays and position
            // object.
            return new CoinsGrabWithBigIconsFeatureDataBuilder(_iconIndexFastCashJackpots, _bigIconsIndexes, _bigIconPositionInViewReel);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new CoinsGrabWithBigIconsFeatureActionSource();
        }
    }
}
