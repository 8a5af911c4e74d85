/*
 * Keeps prizes keyed by string for the session. AggregatedPrizes exposes the dictionary itself, so
 * callers write through it. Prizes is a live view of its values, and Dispose empties it.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.FeatureMachineCommon.Common.Model.Models;

namespace BRITEVEX.FeatureMachineCommon.Common.Storage
{
    public class SessionStatsStorage : ISessionStatsStorage, ISessionStatsStorageMutable, IDisposable
    {
        private readonly Dictionary<string, PrizeModel> _aggregatedPrizes = new Dictionary<string, PrizeModel>();

        public IEnumerable<PrizeModel> Prizes => _aggregatedPrizes.Values;

        public Dictionary<string, PrizeModel> AggregatedPrizes => _aggregatedPrizes;

        public void Dispose()
        {
            _aggregatedPrizes.Clear();
        }
    }
}
