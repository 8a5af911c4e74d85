/*
 * Result of collecting the hourly bonus. bonusValue is nullable, so it is null when the server
 * sends none.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    public class CollectHourlyBonusResponse
    {
        public double balance;

        public long bonusId;

        public SpecialBonusInfo bonusInfo;

        public string bonusOperationStatus;

        public string bonusType;

        public double? bonusValue;
    }
}
