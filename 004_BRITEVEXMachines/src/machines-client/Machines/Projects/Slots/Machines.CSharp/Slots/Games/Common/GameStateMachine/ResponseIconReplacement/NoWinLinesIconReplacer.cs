/*
 * For each listed game field that will be active for this response, it runs
 * KillWinLinesOnViewReelsCommand directly on the context's view grid. The command is given the
 * target icon ids, a new Random and the value 3. The grid is changed in place, and a change is
 * reported for every active field.
 */
using System;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class NoWinLinesIconReplacer : IIconReplacer
    {
        private readonly int[] _targetIconIds;
        private readonly int[] _willBeActiveGameFieldIndexes;

        public NoWinLinesIconReplacer(int[] targetIconIds, int[] willBeActiveGameFieldIndexes)
        {
            _targetIconIds = targetIconIds;
            _willBeActiveGameFieldIndexes = willBeActiveGameFieldIndexes;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var hasChanges = false;

            foreach (var gameFieldIndex in _willBeActiveGameFieldIndexes)
            {
                if (iconReplaceContext.EngineSwitcher.WillBeActiveGameField(gameFieldIndex,
                    iconReplaceContext.SpinResponse))
                {
                    // A new command and a new Random are built per active field. If several listed
                    // fields are active, the command runs several times over the same grid.
                    var commandsWithViewReels = new KillWinLinesOnViewReelsCommand(iconReplaceContext.ViewReels,
                        _targetIconIds, new Random(), 3);
                    commandsWithViewReels.Execute();
                    hasChanges = true;
                }
            }
            return hasChanges;
        }
    }
}
