/*
 * Mutable prize map keyed by string, used to aggregate session prizes.
 */
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;
namespace BRITEVEX.FeatureMachineCommon.Common.Storage {
    public interface ISessionStatsStorageMutable {
        Dictionary<string, PrizeModel> AggregatedPrizes { get; }
    }
}
