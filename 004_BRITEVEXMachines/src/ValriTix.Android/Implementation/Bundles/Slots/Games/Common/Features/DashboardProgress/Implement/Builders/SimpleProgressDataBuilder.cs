/*
 * Builds dashboard progress items from a progressive's state. The state acts as a count: items
 * fill linear indexes 0 to state - 1, converted to a column and row with the board width, and each
 * has value 0.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.DashboardProgress.Implement.Builders
{
    public class SimpleProgressDataBuilder : IBuilder<List<ItemData>>
    {
        private readonly int _progressiveId;
        private readonly int _boardWidth;

        public SimpleProgressDataBuilder(int progressiveId, int boardWidth)
        {
            _progressiveId = progressiveId;
            _boardWidth = boardWidth;
        }

        public List<ItemData> Build(SpinResponseEx response)
        {
            var state = response.Progressive.GetProgressState(_progressiveId);
            // A state of 0 gives an empty list. A negative state makes Enumerable.Range and the
            // List capacity throw ArgumentOutOfRangeException. A state of 3 produces items at
            // linear indexes 0, 1 and 2.
            var range = Enumerable.Range(0, state);
            var items = new List<ItemData>(state);
            foreach (var item in range)
            {
                var row = LinearMatrixUtils.LinearToRowIndex(item, _boardWidth);
                var column = LinearMatrixUtils.LinearToColumnIndex(item, _boardWidth);
                var position = new PositionInReels(column, row);
                var itemData = new ItemData(position, 0);
                items.Add(itemData);
            }
            return items;
        }
    }
}
