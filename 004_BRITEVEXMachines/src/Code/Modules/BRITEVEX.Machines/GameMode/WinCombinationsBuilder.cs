/*
 * Builds random visible reels and finds the paying lines on them. Settings are copied into fields
 * at construction, and the payline detector is taken from the factory once. GenerateWinLines runs
 * the detector over every configured line, checks each result against that icon's payout table,
 * and turns each paying run into a Line with a 1-based index, its payout and flat cell positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Stuff.GameConfig;

namespace BRITEVEX.Machines.GameMode
{
    public class WinCombinationsBuilder
    {
        private readonly int _reelsCount;
        private readonly int _rowsCount;
        private readonly int[] _wilds;
        private readonly int[] _iconIds;
        private readonly Random _rnd;

        private readonly int[][] _linesInfo;
        private readonly IWinLineDetector _detector;
        /// <summary>
        /// Icon id to a table mapping run length to payout.
        /// </summary>
        private readonly Dictionary<int, Dictionary<int, double>> _iconsWinAmounts;

        public WinCombinationsBuilder(ISlotConfig settings, WinLineDetectorsFactory detectorsFactory, Random rnd)
        {
            _reelsCount = settings.ReelsCount;
            _rowsCount = settings.RowsCount;
            _wilds = settings.Wilds;
            _iconIds = settings.IconIds;
            _linesInfo = settings.LinesInfo;
            _iconsWinAmounts = settings.IconsWinAmounts;
            _detector = detectorsFactory.CreateDetector();
            _rnd = rnd;
        }

        public List<List<int>> GenerateRandomViewReels()
        {
            var viewReels = new List<List<int>>(_reelsCount);
            for (var i = 0; i < _reelsCount; i++)
            {
                // Every cell starts as -1 so ReelsProbe can replace that placeholder with icons
                // from _iconIds using _rnd.
                viewReels.Add(Enumerable.Repeat(-1, _rowsCount).ToList());
            }
            Machines.Slots.Games.Common.ReelsProbe.ReplaceIconWithUniqueRandomIcon(viewReels, -1, _iconIds, _rnd);
            return viewReels;
        }

        public List<Line> GenerateWinLines(List<List<int>> viewReels)
        {
            var lines = new List<Line>();

            for (var i = 0; i < _linesInfo.Length; i++)
            {
                var lineRows = _linesInfo[i];
                var winLine = _detector.GetWinLine(lineRows, viewReels, _wilds);
                Dictionary<int, double> payouts;

                // A line pays only if its icon has a payout table and the run reaches that table's
                // smallest length; a line made only of wilds reports icon -1.
                if (_iconsWinAmounts.TryGetValue(winLine.IconId, out payouts) &&
                    winLine.Count >= payouts.Keys.Min())
                {
                    // With payouts {3:10, 4:20, 5:50} and a run of 4, the line pays 20 and lists
                    // cells on reels 0 to 3; payouts[winLine.Count] throws if the table has no key
                    // for that exact count.
                    var iconsIndexes = new List<int>(winLine.Count);
                    for (var c = 0; c < winLine.Count; c++)
                    {
                        // The run cells are the first Count reels, because the detector counts
                        // from reel 0.
                        var iconPosition = Machines.Slots.Games.Common.ReelsProbe.GetIconPosition(c, lineRows[c], _reelsCount);
                        iconsIndexes.Add(iconPosition);
                    }
                    lines.Add(new Line
                    {
                        LineIndex = i + 1,
                        WinAmount = payouts[winLine.Count],
                        IconsIndexes = iconsIndexes,
                        WinMultiplier = 1
                    });
                }
            }
            return lines;
        }
    }
}
