/*
 * Win line layout: the reel positions for each win line, plus the maximum reels, maximum lines and
 * game field size.
 */
using System.Collections.Generic;

namespace BRITEVEX.FeatureMachineCommon.Common.Interactor
{
    public interface IWinLinesConfig
    {
        Dictionary<WinLinesEnum, List<ReelPosition>> WinLinesReelIndexes { get; }
        int MaxReelsCount { get; }
        int MaxLinesCount { get; }
        int GameFieldSize { get; }
    }
}
