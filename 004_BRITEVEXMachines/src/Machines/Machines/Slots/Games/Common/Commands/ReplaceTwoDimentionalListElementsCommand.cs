/*
 * Replaces, in place, every cell of a two-dimensional list whose value is in the target set with a
 * value drawn at random from the source set. Each match is drawn separately, so equal target
 * values may get different replacements.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class ReplaceTwoDimentionalListElementsCommand : ICommand
    {
        private readonly List<List<int>> _replacingList;
        private readonly int[] _replacingTarget;
        private readonly int[] _replacingSource;
        private readonly Random _randomSource;

        public ReplaceTwoDimentionalListElementsCommand(List<List<int>> replacingList, int[] replacingTarget, int[] replacingSource, Random randomSource)
        {
            _replacingList = replacingList;
            _replacingTarget = replacingTarget;
            _replacingSource = replacingSource;
            _randomSource = randomSource;
        }

        public void Execute()
        {
            for (int i = 0; i < _replacingList.Count; i++)
            {
                for (int j = 0; j < _replacingList[i].Count; j++)
                {
                    // Array.IndexOf returns -1 when the value is absent, so only target values are
                    // replaced.
                    if (Array.IndexOf(_replacingTarget, _replacingList[i][j]) > -1)
                    {
                        // The scan then moves on, so a replacement that is itself a target value
                        // is not replaced again.
                        _replacingList[i][j] = _replacingSource[_randomSource.Next(_replacingSource.Length - 1)];
                    }
                }
            }
        }
    }
}
