/*
 * Full mission detail read from the mission RPC. It holds timing, the current step, every step,
 * chapter and power-up info, and a status sent as the enum member's name string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class MissionFullInfoDto
    {
        public long id;
        public string name;
        public long timeToFinish;
        public long timeTotal;
        public CurrentStepDto currentStep;
        /// <summary>
        /// Each element is built by StepDtoConverter through the attribute on StepDto.
        /// </summary>
        public StepDto[] steps;
        public bool hasNextChapter;
        public bool hasChapters;
        public AdventuresPowerUpDto powerUp;
        public string missionUid;
        public int chapterId;
        public int priority;
        [JsonConverter(typeof(StringEnumConverter))]
        public MissionStatus status;
    }
}

#pragma warning restore 1591
