/*
 * Keeps a per-game usage record, the game id plus a UTC time, through a storage-backed provider.
 * Register writes a record stamped with the current time. UnRegister and IsRegistred remove a
 * record or test whether one exists. Get returns the records for a set of ids and leaves out ids
 * that have none.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.Machines.Cleaner
{
    public class MachinesStatistics
    {
        private readonly MachinesStatisticsProvider _statisticsProvider;

        public MachinesStatistics(MachinesStatisticsProvider statisticsProvider)
        {
            _statisticsProvider = statisticsProvider;
        }

        /// <summary>
        /// The record's time is the moment of registration, in UTC, and not a time supplied by the
        /// caller.
        /// </summary>
        public void Register(Int32 gameId)
        {
            var item = new MachinesStatisticsItem(gameId, DateTime.UtcNow);
            _statisticsProvider.Put(item);
        }
        public void UnRegister(int gameId)
        {
            _statisticsProvider.Remove(gameId);
        }

        public Boolean IsRegistred(Int32 gameId)
        {
            var isRegistered = _statisticsProvider.Any(gameId);
            return isRegistered;
        }

        /// <summary>
        /// Results keep the order of the given ids and skip ids with no stored record; no ids gives
        /// an empty list.
        /// </summary>
        public IEnumerable<MachinesStatisticsItem> Get(params Int32[] gameIds)
        {
            List<MachinesStatisticsItem> result = new List<MachinesStatisticsItem>();
            foreach (var id in gameIds)
            {
                MachinesStatisticsItem item;
                if (_statisticsProvider.TryGet(id, out item) == true)
                {
                    result.Add(item);
                }
            }
            return result;
        }
    }
}
