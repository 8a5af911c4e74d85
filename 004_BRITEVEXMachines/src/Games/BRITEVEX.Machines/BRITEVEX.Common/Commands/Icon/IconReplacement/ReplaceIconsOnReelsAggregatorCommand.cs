/*
 * Applies one shared list of replacement infos to every reel of a view matrix, using each reel's
 * position in the matrix as its reel number.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement
{
    public class ReplaceIconsOnReelsAggregatorCommand : ICommand
    {
        private readonly List<List<int>> _viewReels;
        private readonly IReadOnlyList<ReplaceIconInfo> _iconReplacementInfos;

        public ReplaceIconsOnReelsAggregatorCommand(List<List<int>> viewReels, IReadOnlyList<ReplaceIconInfo> iconReplacementInfos)
        {
            _viewReels = viewReels;
            _iconReplacementInfos = iconReplacementInfos;
        }

        public void Execute()
        {
            for (int i = 0; i < _viewReels.Count; i++)
            {
                // ReplaceIconsOnReelCommand edits an array, so the reel is copied out, edited and
                // copied back.
                var reel = _viewReels[i].ToArray();
                new ReplaceIconsOnReelCommand(reel, i, _iconReplacementInfos).Execute();
                // The reel list is replaced by a new list rather than edited, so references to the
                // old inner lists keep the old icons.
                _viewReels[i] = new List<int>(reel);
            }
        }
    }
}
