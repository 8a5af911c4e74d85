/*
 * Works out which reel results make up each prize's win line. The spin is first laid out as a
 * grid. The reel results form the middle row, and the icons just before and after each result on
 * its reel form rows 2 and 0, wrapping at the ends of the icon list. Each prize's win-line id then
 * selects grid coordinates from the win-line config, and the cells at those coordinates become
 * that prize's WinLineModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Core.Activators.Reflection;
using Evtero.Ext;
using BRITEVEX.FeatureMachineCommon.Common.Interactor;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;

namespace BRITEVEX.FeatureMachineCommon.Common.Model.ModelBuilders
{
    public class WinLinesesModelBuilder : IWinLinesModelBuilder
    {
        private const int GameFieldSize = 3;

        private IWinLinesConfig _winLinesConfig;

        public WinLinesesModelBuilder(IWinLinesConfig winLinesConfig)
        {
            _winLinesConfig = winLinesConfig;
        }

        public List<WinLineModel> Build(List<PrizeModel> prizes, List<ReelResultModel> reelResults,
            IReadOnlyList<ReelModel> machineModelReels)
        {
            return GetWinlinesIcons(prizes, reelResults, machineModelReels);
        }

        public List<WinLineModel> GetWinlinesIcons(List<PrizeModel> prizes, List<ReelResultModel> reelResults,
            IReadOnlyList<ReelModel> machineModelReels)
        {
            var winLines = new List<WinLineModel>();
            var gameField = ComposeGameFieldWithIcons(reelResults, machineModelReels);

            // With null or empty prizes the result is an empty list.
            if (prizes.IsNullOrEmpty()) return winLines;
            
            foreach (var prizeModel in prizes)
            {
                var reelResultsForWinline = new List<ReelResultModel>();

                // An id outside WinLinesEnum, or one absent from the config, still yields a
                // WinLineModel with no reel results, so there is one entry per prize, in prize
                // order.
                if (Enum.IsDefined(typeof(WinLinesEnum), prizeModel.WinLineId))
                {
                    var winLineId = (WinLinesEnum) prizeModel.WinLineId;

                    if (_winLinesConfig.WinLinesReelIndexes.TryGetValue(winLineId, out var reelPositions))
                    {
                        // LineIndex selects the row and ReelIndex the column; when there are no
                        // reel results every cell is null.
                        reelResultsForWinline.AddRange(reelPositions.Select(reelPosition =>
                            gameField[reelPosition.LineIndex][reelPosition.ReelIndex]));
                    }
                }

                var winLineModel = new WinLineModel(prizeModel.WinLineId, reelResultsForWinline);

                winLines.Add(winLineModel);
            }

            return winLines;
        }

        private List<System.Tuple<int, int>> GetGameFieldPositions()
        {
            var gameField = new List<System.Tuple<int, int>>();

            return gameField;
        }

        private ReelResultModel[][] ComposeGameFieldWithIcons(List<ReelResultModel> reelResults,
            IReadOnlyList<ReelModel> machineModelReels)
        {
            var gameField = new ReelResultModel[_winLinesConfig.GameFieldSize][];
            for (var i = 0; i < _winLinesConfig.GameFieldSize; i++)
            {
                gameField[i] = new ReelResultModel[_winLinesConfig.GameFieldSize];
            }

            if (reelResults.IsNullOrEmpty()) return gameField;


            //assumption is that middle row is same as reelResults
            gameField[1] = reelResults.ToArray();
            // Rows 0 and 2 have GameFieldSize columns, so there must be no more results than that,
            // and at least as many machine reels as results; the middle row has one column per
            // result.
            for (var i = 0; i < reelResults.Count; i++)
            {
                var reelResult = reelResults.ElementAt(i);
                var reelModel = machineModelReels.ElementAt(i);
                // With icons [A,B,C,D], position 0 puts D in row 2 (index -1 wraps to 3) and B in
                // row 0. Position 3 puts C in row 2 and A in row 0 (index 4 wraps to 0). The
                // stored position is the index before wrapping.
                var positionIndex = reelResult.Position - 1;

                var upperItemIndex = positionIndex < 0 ? reelModel.Icons.Count - 1 : positionIndex;
                var upperImageId = reelModel.Icons.ElementAt(upperItemIndex);
                gameField[2][i] = new ReelResultModel(positionIndex, upperImageId);

                positionIndex = reelResult.Position + 1;
                var lowerItemIndex = positionIndex >= reelModel.Icons.Count ? 0 : positionIndex;
                var lowerImageId = reelModel.Icons.ElementAt(lowerItemIndex);
                gameField[0][i] = new ReelResultModel(positionIndex, lowerImageId);
            }


            return gameField;
        }
    }
}
