/*
 * Expands stacked icons on the starting view reels. Whenever a cell holds an icon from the stacked
 * set, that icon is copied into a run of consecutive cells on the same reel, and the run has a
 * random length. The reels are changed in place, and the scan continues after each run.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class PutStackIconsOnStartViewReelsCommand : ICommand
    {
        private readonly List<List<int>> _replacingList;
        private readonly int[] _stackedSource;
        private readonly Random _randomSource;

        public PutStackIconsOnStartViewReelsCommand(List<List<int>> replacingList, int[] stackedSource, Random randomSource)
        {
            _replacingList = replacingList;
            _stackedSource = stackedSource;
            _randomSource = randomSource;
        }

        public void Execute()
        {
            for (int i = 0; i < _replacingList.Count; i++)
            {
                for (int j = 0; j < _replacingList[i].Count; j++)
                {
                    if (Array.IndexOf(_stackedSource, _replacingList[i][j]) > -1)
                    {
                        // The size is random, from 2 up to one less than the reel's row count,
                        // because Random.Next excludes its upper bound.
                        int stackedSize = GetStackedSize(i);
                        int positionOffset = j;

                        // This is how far the stack would run past the end of the reel. If it is
                        // positive, the start moves up so the stack ends on the last row; for
                        // example, with 5 rows, the icon at row 3 and size 4, subOffset is 2, so
                        // rows 1 to 4 are filled.
                        int subOffset = stackedSize + positionOffset - _replacingList[i].Count;
                        if (subOffset > 0)
                        {
                            positionOffset -= subOffset;
                        }

                        int endPosition = positionOffset + stackedSize;

                        _replacingList[i][positionOffset] = _replacingList[i][j];

                        while (positionOffset < endPosition - 1)
                        {
                            if (endPosition <= _replacingList[i].Count)
                            {
                                positionOffset++;
                            }
                            else
                            {
                                positionOffset--;
                            }

                            _replacingList[i][positionOffset] = _replacingList[i][j];
                        }

                        // Scanning resumes after the stack, so its copied cells are not expanded
                        // again; the loop's increment moves j to endPosition.
                        j = endPosition - 1;
                    }
                }
            }
        }

        private int GetStackedSize(int currentReel)
        {
            return _randomSource.Next(2, _replacingList[currentReel].Count);
        }
    }
}
