/*
 * Splits a list of icon infos into runs whose LineIndex values rise by exactly one from each icon
 * to the next, keeping only runs of two or more. The input is never sorted, so icons must arrive
 * ordered by LineIndex for neighbours to be joined.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands
{
    public class GetNeighboringReelLinePositionIconInfosCommand : ICommandWithResult<List<List<ReelLinePositionIconInfo>>>
    {
        private readonly IReadOnlyList<ReelLinePositionIconInfo> _icons;

        public GetNeighboringReelLinePositionIconInfosCommand(IReadOnlyList<ReelLinePositionIconInfo> icons)
        {
            _icons = icons;
        }

        public void Execute()
        {
            // Holds the run being built. It is never empty after the first icon, because every
            // flush below is followed by adding the current icon, except on the final icon.
            var stack = new List<ReelLinePositionIconInfo>();
            var stacks = new List<List<ReelLinePositionIconInfo>>();

            for (var i = 0; i < _icons.Count; i++)
            {
                var current = _icons[i];

                if (stack.Count == 0)
                {
                    stack.Add(current);

                    continue;
                }

                // The last icon is handled separately so that the final run is flushed. Example
                // with LineIndex 0,1,3,4,5: the runs are [0,1] and [3,4,5].
                if (i < _icons.Count - 1)
                {
                    if (current.LineIndex == stack.Last().LineIndex + 1)
                    {
                        stack.Add(current);
                    }
                    else
                    {
                        AddStack(stacks, stack);
                        stack.Add(current);
                    }
                }
                else
                {
                    // A last icon that breaks the run is not added; alone it could never form a
                    // run of two. A one-icon input ends with no flush, so Result is empty.
                    if (current.LineIndex == stack.Last().LineIndex + 1)
                    {
                        stack.Add(current);
                    }

                    AddStack(stacks, stack);
                }
            }

            Result = stacks;
        }

        private void AddStack(ICollection<List<ReelLinePositionIconInfo>> stacks, ICollection<ReelLinePositionIconInfo> stack)
        {
            if (stack.Count > 1)
            {
                // The list is copied because the same stack instance is cleared and reused right
                // after.
                stacks.Add(new List<ReelLinePositionIconInfo>(stack));
            }

            stack.Clear();
        }

        public List<List<ReelLinePositionIconInfo>> Result { get; private set; }
    }
}
