/*
 * Replaces icons in the context's view reels from source to target through
 * ReplaceIconFromSourceToTargetCommand, but only when the configured game field was active for the
 * spin; the result tells the caller whether the grid was changed.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling
{
    public class CashSlotIconReplacer : IIconReplacer
    {
        private readonly int[] _target;
        private readonly int[][] _source;
        private readonly int _engineIndex;

        public CashSlotIconReplacer(int[] target, int[][] source, int engineIndex)
        {
            _target = target;
            _source = source;
            _engineIndex = engineIndex;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            bool result = false;
            // For an inactive engine the view reels are left untouched and false is returned.
            if (iconReplaceContext.EngineSwitcher.WasActiveGameField(_engineIndex, iconReplaceContext.SpinResponse))
            {
                new ReplaceIconFromSourceToTargetCommand(iconReplaceContext.ViewReels, _target, _source).Execute();
                result = true;
            }

            return result;
        }
    }
}
