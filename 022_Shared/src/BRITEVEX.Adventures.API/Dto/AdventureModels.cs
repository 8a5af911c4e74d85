/*
 * Raw message shapes for adventure progress, step completion and power-up rewards, filled from
 * JSON by Newtonsoft.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

#pragma warning disable 1591
#pragma warning disable CS0649 // Field is never assigned to, and will always have its default value null

namespace BRITEVEX.Adventures.API.Dto
{
    /// <summary>
    /// Read through ProgressMessageConverter, which expects userState and goal as JSON text inside
    /// strings rather than as nested objects.
    /// </summary>
    [JsonConverter(typeof(Converters.ProgressMessageConverter))]
    public class AdventureProgressMessage
    {
        public long ruleId;
        public UserState userState;
        public Goal goal;
        public bool goalAchieved;
    }

    public class UserState
    {
        public double progress;
    }

    public class Goal
    {
        public double target;
        public long machineId;
    }

    public class AdventureStepCompleteMessage
    {
        public long stepId;
        public Reward reward;
        /// <summary>
        /// The step type arrives as the enum member's name string, not as a number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public AdventuresStepType type;
    }
    
    public class AdventurePowerUpRewardMessage
    {
        public double multiplier;
        public int durationSec;
    }

    public class Reward
    {
        public double coinsAmount;
    }


}
#pragma warning restore 1591
#pragma warning restore CS0649
