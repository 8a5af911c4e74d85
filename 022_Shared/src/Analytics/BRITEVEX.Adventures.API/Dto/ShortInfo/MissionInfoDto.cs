/*
 * Short mission summary returned for the mission list, one object per mission. Fields are public,
 * so the JSON deserializer fills them by name. powerUp reuses the power-up DTO from the full
 * mission info, and data wraps a description string.
 */
using BRITEVEX.Adventures.API.Dto.FullInfo;

#pragma warning disable 1591

namespace BRITEVEX.Adventures.API.Dto.ShortInfo
{
    public class MissionInfoDataDto
    {
        public string description;
    }

    public class MissionInfoDto
    {
        public long id;
        public long typeId;
        public string name;
        public long timeToFinish;
        public bool started;
        public bool hasChapters;
        public long prevChapterMissionId;
        public long priority;
        public string missionUid;
        public int chapterId;
        public MissionInfoDataDto data;
        public AdventuresPowerUpDto powerUp;
    }
}


#pragma warning restore 1591
