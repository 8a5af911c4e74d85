using System;

namespace BRITEVEX.Adventures.Model.ShortInfo
{
    /// <summary>One adventure (mission) as the lobby sees it: its name, when it ends and whether the player started it.</summary>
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
