namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubArenaRule
    {
        /// <summary>
        /// Rule Type
        /// </summary>
        public SlotoClubArenaRulesType Type;
        /// <summary>
        /// Reward for one repeat
        /// </summary>
        public double Reward;
        /// <summary>
        /// Maximum reward size
        /// </summary>
        public double Threshold;
        /// <summary>
        /// The amount of earned reward
        /// </summary>
        public double Progress;
        /// <summary>
        /// hintInfo Size By Reward
        /// </summary>
        public double HintInfo;
        public SlotoClubRuleAdditionalData AdditionalData;
        /// <summary>
        /// SlotoClub Userguide popup tutorial state
        /// </summary>
        public int CheckedState;

        public SlotoClubArenaRule(SlotoClubArenaRulesType type, double reward)
        {
            Type = type;
            Reward = reward;
        }

        public SlotoClubArenaRule(SlotoClubArenaRulesType type, double reward, SlotoClubRuleAdditionalData additionalData)
            : this(type, reward)
        {
            AdditionalData = additionalData;
        }

        public SlotoClubArenaRule(SlotoClubArenaRulesType type, double reward, double progress, double threshold)
            : this(type, reward)
        {
            Threshold = threshold;
            Progress = progress;
        }

        public SlotoClubArenaRule(SlotoClubArenaRulesType type, double reward, double progress, double threshold, double hintInfo)
            : this(type, reward, progress, threshold)
        {
            HintInfo = hintInfo;
        }
    }
}
