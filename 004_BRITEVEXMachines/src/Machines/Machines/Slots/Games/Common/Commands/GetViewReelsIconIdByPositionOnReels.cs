/*
 * Looks up the icon id shown at a linear reel position. LinearMatrixUtils converts the position
 * into a reel index and a line index using the number of reels, and that cell of the view reels is
 * read.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class GetViewReelsIconIdByPositionOnReels : ICommandWithResult<int>
    {
        private readonly int _position;
        private readonly IReadOnlyList<IReadOnlyList<int>> _viewReels;

        public GetViewReelsIconIdByPositionOnReels(int position, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            _position = position;
            _viewReels = viewReels;
        }

        public void Execute()
        {
            int reelIndex;
            int lineIndex;
            LinearMatrixUtils.GetPositionFromLinearIndex(_position, _viewReels.Count, out reelIndex, out lineIndex);

            // The outer list index is the reel and the inner index is the line within that reel.
            Result = _viewReels[reelIndex][lineIndex];
        }

        public int Result { get; private set; }
    }
}
