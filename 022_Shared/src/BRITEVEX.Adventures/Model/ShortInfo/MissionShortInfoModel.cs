/*
 * Immutable summary of one mission: its id, name, finish time and whether it has started, fixed at
 * construction through public readonly fields.
 */
using System;

namespace BRITEVEX.Adventures.Model.ShortInfo
{
    public class MissionShortInfoModel
    {
        public readonly long Id;
        public readonly string Name;
        public readonly DateTime FinishTime;
        public readonly bool Started;

        public MissionShortInfoModel(long id, string name, DateTime finishTime, bool started)
        {
            Id = id;
            Name = name;
            FinishTime = finishTime;
            Started = started;
        }
    }
}
