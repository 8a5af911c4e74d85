/*
 * Rewrites a view matrix in place, changing every icon found in source group z into target[z].
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.IconReplacement
{
    public class ReplaceIconFromSourceToTargetCommand : ICommand
    {
        private readonly int[] _target;
        private readonly int[][] _source;
        private readonly List<List<int>> _viewReels;


        public ReplaceIconFromSourceToTargetCommand(List<List<int>> viewReels, int[] target, int[][] source)
        {
            _viewReels = viewReels;
            _target = target;
            _source = source;
        }

        public void Execute()
        {
            for (int i = 0; i < _viewReels.Count; ++i)
            {
                // Every reel is walked for as many rows as reel 0 holds.
                for (int j = 0; j < _viewReels[0].Count; j++)
                {
                    // Groups are tried in order and the first hit wins: with source {{1,2},{2,3}}
                    // and target {10,11}, icon 2 becomes 10 and icon 3 becomes 11; target needs an
                    // entry for each group.
                    for (int z = 0; z < _source.Length; z++)
                    {
                        if (Array.IndexOf(_source[z], _viewReels[i][j]) > -1)
                        {
                            _viewReels[i][j] = _target[z];
                            break;
                        }
                    }
                }
            }
        }
    }
}
