using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Adventures.Model.ShortInfo
{
    /// <summary>
    /// The adventures running for the player, as the lobby's adventures icon shows them; Empty when none runs (or they
    /// could not be fetched). The active mission is the one the player started, else the first the server lists.
    /// </summary>
    public class MissionsShortInfoModel
    {
        public static readonly MissionsShortInfoModel Empty = new MissionsShortInfoModel(new MissionShortInfoModel[0]);

        public readonly IReadOnlyList<MissionShortInfoModel> Missions;

        public MissionsShortInfoModel(IReadOnlyList<MissionShortInfoModel> missions)
        {
            Missions = missions;
        }

        public MissionShortInfoModel GetActiveMission()
        {
            return Missions.FirstOrDefault(m => m.Started) ?? Missions.FirstOrDefault();
        }
    }
}
