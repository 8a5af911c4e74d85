/*
 * Builds dashboard items from collection features in a spin response. For each feature of type
 * "COLLECTION_FEATURE", it gathers the related feature states, one per FeatureId. Each state's
 * FeatureId is treated as a linear board index and converted to a column and row using the board
 * width. The numeric value comes from the state value named by the configured win type.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.BaseFeatureContainerElements.Core.Abstracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.DashboardProgress.Implement.Builders
{
    public class ItemsDataBuilder : IBuilder<IReadOnlyList<ItemDto>>
    {
        private readonly string _winTypeName;
        private readonly int _boardWidth;

        public ItemsDataBuilder(string winTypeName, int boardWidth)
        {
            _winTypeName = winTypeName;
            _boardWidth = boardWidth;
        }

        public IReadOnlyList<ItemDto> Build(SpinResponseEx response)
        {
            var items = new List<ItemDto>();
            var collectionFeatures = response.FeatureStates.ByFeatureType("COLLECTION_FEATURE");
            foreach (var collectionFeature in collectionFeatures)
            {
                var tigerStates = GetFeatureStates(response, collectionFeature.FeatureId);
                foreach (var tigerState in tigerStates)
                {
                    var features = tigerState.FeatureId;
                    // Here FeatureId serves as a cell index on a board _boardWidth wide, not as a
                    // feature identifier.
                    var row = LinearMatrixUtils.LinearToRowIndex(features, _boardWidth);
                    var column = LinearMatrixUtils.LinearToColumnIndex(features, _boardWidth);
                    var value = tigerState.Values.FirstOrDefault(a => a.name == _winTypeName)?.value;
                    var tigerValue = System.Convert.ToDouble(value);
                    var position = new PositionInReels(column, row);
                    var itemDto = new ItemDto(position, collectionFeature.FeatureId, tigerValue);
                    items.Add(itemDto);
                }
            }
            return items;
        }

        private IEnumerable<GameNRE.Model.NreFeatureState> GetFeatureStates(SpinResponseEx response, int tigerIndex)
        {
            if (response.FeatureStates == null)
            {
                // Both early returns give an empty sequence, so that collection feature
                // contributes no items.
                return new List<GameNRE.Model.NreFeatureState>(0);
            }
            var featureState = response.FeatureStates.ByFeature("COLLECTION_FEATURE", tigerIndex).ToList();
            if (featureState.Count == 0)
            {
                return new List<GameNRE.Model.NreFeatureState>(0);
            }
            // Grouping by FeatureId and keeping the first of each group removes duplicates, so
            // each board cell yields at most one item per collection feature.
            return response.FeatureStates.GetFeatureStatesByRelated(featureState)
                .GroupBy(item => item.FeatureId)
                .Select(f => f.First())
                .Distinct();
        }
    }
}
