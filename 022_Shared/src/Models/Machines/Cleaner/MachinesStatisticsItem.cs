/*
 * Usage record pairing a game id with the UTC time stored as its last run.
 */
using System;

namespace BRITEVEX.Shared.Machines.Cleaner
{
    public class MachinesStatisticsItem
    {
        public Int32 GameId;
        public DateTime LastRunDate;

        public MachinesStatisticsItem(Int32 gameId, DateTime lastRunDate)
        {
            GameId = gameId;
            LastRunDate = lastRunDate;
        }
    }
}
