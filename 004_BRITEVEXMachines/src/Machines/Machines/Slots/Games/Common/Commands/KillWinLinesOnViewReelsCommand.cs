/*
 * Rewrites view reels in place so that, for the first few reels, no icon on a reel also appears on
 * the reel before it. Each repeated icon is replaced with a random pick from the source set minus
 * the previous reel's icons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class KillWinLinesOnViewReelsCommand : ICommand
    {
        private readonly List<List<int>> _replacingList;
        private readonly int[] _replacingSource;
        private readonly Random _randomSource;
        private readonly int _reelCountThatNeedCorrect;

        public KillWinLinesOnViewReelsCommand(List<List<int>> replacingList, int[] replacingSource, Random randomSource, int reelCountThatNeedCorrect = 3)
        {
            _replacingList = replacingList;
            _replacingSource = replacingSource;
            _randomSource = randomSource;
            _reelCountThatNeedCorrect = reelCountThatNeedCorrect;
        }

        public void Execute()
        {
            // Starts at reel 1 because each reel is compared with the one before it; with the
            // default of 3, reels 1 and 2 are checked against reels 0 and 1.
            for (int i = 1; i < _reelCountThatNeedCorrect; i++)
            {
                for (int j = 0; j < _replacingList[i].Count; j++)
                {
                    // Reel i-1 may already have been rewritten in the previous pass, so the check
                    // sees its updated icons.
                    if (_replacingList[i - 1].Contains(_replacingList[i][j]))
                    {
                        var targets = _replacingSource.Except(_replacingList[i - 1]).ToArray();
                        var random = _randomSource.Next(targets.Length - 1);
                        _replacingList[i][j] = targets[random];
                    }
                }
            }
        }
    }
}
