/*
 * Holds a read-only list of mission summaries, with a shared Empty instance backed by a
 * zero-length array.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Adventures.Model.ShortInfo
{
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
            // Picks the first started mission, or else the first mission of any kind; returns null
            // when the list is empty.
            return Missions.FirstOrDefault(m => m.Started) ?? Missions.FirstOrDefault();
        }
    }
}
