/*
 * Runs several replacers over one shared context, in constructor order, so each one sees what the
 * earlier ones wrote to ViewReels. It reports true if any of them made a change.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class ComplexIconReplacer : IIconReplacer
    {
        private readonly IIconReplacer[] _replacers;

        public ComplexIconReplacer(params IIconReplacer[] replacers)
        {
            _replacers = replacers;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var hasChanges = false;
            foreach (var replacer in _replacers)
            {
                // The non-short-circuit |= makes every replacer run, even after an earlier one has
                // already reported changes.
                hasChanges |= replacer.TryReplaceIcons(iconReplaceContext);
            }
            return hasChanges;
        }
    }
}
