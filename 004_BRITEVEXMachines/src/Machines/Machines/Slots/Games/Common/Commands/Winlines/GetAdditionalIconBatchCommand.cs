/*
 * Collects the distinct reel cells covered by a set of win lines, and can keep only icon ids that
 * pass a filter. Each linear icon index on each line is turned into a reel and a line using the
 * configured reel count, and the icon id is read from the view reels. A cell is added once even
 * when several lines share it.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines
{
    public class GetAdditionalIconBatchCommand : ICommandWithResult<List<IconIndex>>
    {
        private readonly IReadOnlyList<Line> _lines;
        private readonly IReelsConfig _reelConfig;
        private readonly List<List<int>> _viewReels;
        private readonly Func<int, bool> _conditionalFunc;

        public GetAdditionalIconBatchCommand(
            IReadOnlyList<Line> lines,
            IReelsConfig reelConfig,
            List<List<int>> viewReels,
            Func<int, bool> conditionalFunc = null)
        {
            _lines = lines;
            _reelConfig = reelConfig;
            _viewReels = viewReels;
            _conditionalFunc = conditionalFunc;
        }

        public void Execute()
        {
            var iconIndexes = new List<IconIndex>();

            foreach (var line in _lines)
            {
                var winIcons = line.IconsIndexes;

                for (int i = 0; i < winIcons.Count; i++)
                {
                    int lineIndex;
                    int reelIndex;
                    LinearMatrixUtils.GetPositionFromLinearIndex(winIcons[i], _reelConfig.ReelCount, out reelIndex, out lineIndex);

                    var iconId = _viewReels[reelIndex][lineIndex];

                    // A null filter keeps every icon. The duplicate check compares only reel and
                    // line, so a shared cell appears once, at the point where it was first
                    // reached.
                    if ((_conditionalFunc == null || _conditionalFunc(iconId)) && iconIndexes.FindIndex(index => index.Line == lineIndex && index.Reel == reelIndex) == -1)
                    {
                        iconIndexes.Add(new IconIndex(reelIndex, lineIndex, iconId, true));
                    }
                }
            }

            Result = iconIndexes;
        }

        public List<IconIndex> Result { get; private set; }
    }
}
