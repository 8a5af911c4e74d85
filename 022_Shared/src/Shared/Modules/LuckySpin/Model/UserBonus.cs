/*
 * Bonus with an active time window, a value and recovery details. userBonusType derives an enum
 * from the bonusType string on every read.
 */
namespace BRITEVEX.Shared.API.Model.LuckySpin
{
    public class UserBonus
    {
        public long bonusId;
        public string bonusType;
        public long bonusActiveFromTs;
        public long bonusActiveToTs;
        public double bonusValue;
        public RecoveryBonusInfo bonusInfo;
        public UserBonusType userBonusType
        {
            get
            {
                // Exact, case-sensitive match. For example, "promotional", null or any other text
                // gives Undefined.
                switch (bonusType)
                {
                    case "PROMOTIONAL":
                        return UserBonusType.Promotional;
                    case "COMPENSATION":
                        return UserBonusType.Compensation;
                }

                return UserBonusType.Undefined;
            }
        }
    }
}
