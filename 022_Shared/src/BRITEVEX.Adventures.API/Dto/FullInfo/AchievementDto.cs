/*
 * One goal of the current step: its rule id, its text, and the current value compared with the
 * target value.
 */
#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class AchievementDto
    {
        public long ruleId;
        public string description;
        public double targetValue;
        public double currentValue;
    }
}


#pragma warning restore 1591
