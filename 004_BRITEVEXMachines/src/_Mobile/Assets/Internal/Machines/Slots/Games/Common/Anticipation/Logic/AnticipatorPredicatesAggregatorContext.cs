using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic
{
    public class AnticipatorPredicatesAggregatorContext
    {
        public readonly SpinResponseEx SpinContext;
        public readonly List<GameFieldGeometryModel> GameFieldsGeometryList;
        public readonly AnticipationBaseTypeConfig Config;

        /// <summary>
        /// Context for Anticipator Predicates Aggregator.
        /// This container holds spin response, game field geometry list and
        /// the configuration of the current anticipation.
        /// </summary>
        /// <param name="spinContext">Spin Response</param>
        /// <param name="gameFieldsGeometryList">List of game field geometries</param>
        /// <param name="config">Anticipation configuration</param>
        public AnticipatorPredicatesAggregatorContext(SpinResponseEx spinContext, List<GameFieldGeometryModel> gameFieldsGeometryList, AnticipationBaseTypeConfig config)
        {
            SpinContext = spinContext;
            GameFieldsGeometryList = gameFieldsGeometryList;
            Config = config;
        }
    }
}
