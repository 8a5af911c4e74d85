/*
 * Wraps the fast-cash win-line animation steps so that when the current feature view data is not a
 * WinLineDto, each step returns an empty zero-length interval action instead of calling the base.
 * Otherwise it defers to the base animation. The constructor hands the given icons to the base as
 * TallIcons.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.WinLines
{
    internal class CashSlotFastCashWinLinesFeatureActionSource : FastCashWinLinesFeatureActionSource
    {
        public CashSlotFastCashWinLinesFeatureActionSource(int[] highIcons = null)
        {
            // A null argument becomes an empty array, so TallIcons is never null.
            TallIcons = highIcons ?? new int[0];
        }

        protected override AbstractIntervalAction GeneralWinLinesAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // `as` yields null both for a null DTO and for a DTO of another type.
            // EmptyIntervalAction(0) lets the surrounding action sequence continue with no
            // animation and no delay.
            if ((featureBuilderViewInfo.CurrentFeatureViewDto as WinLineDto) == null)
            {
                return new EmptyIntervalAction(0);
            }

            return base.GeneralWinLinesAnimationFunc(featureBuilderViewInfo, featureContext);
        }

        protected override AbstractIntervalAction PerWinLineWithSoundAnimationFunc(
            IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            if ((featureBuilderViewInfo.CurrentFeatureViewDto as WinLineDto) == null)
            {
                return new EmptyIntervalAction(0);
            }

            return base.PerWinLineWithSoundAnimationFunc(featureBuilderViewInfo, featureContext);
        }

        protected override AbstractIntervalAction RepeatedPerWinLineSilentAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            if ((featureBuilderViewInfo.CurrentFeatureViewDto as WinLineDto) == null)
            {
                return new EmptyIntervalAction(0);
            }

            return base.RepeatedPerWinLineSilentAnimationFunc(featureBuilderViewInfo, featureContext);
        }
    }
}
