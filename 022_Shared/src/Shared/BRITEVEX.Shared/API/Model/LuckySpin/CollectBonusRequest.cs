/*
 * Bonus-collection request by bonus id, and the response with the bonus value, status, new balance
 * and a BonusInfo. Its reelsConfiguration is a jagged int array whose inner arrays may differ in
 * length.
 */
namespace BRITEVEX.Shared.API.Model.LuckySpin
{
    public class CollectBonusRequest
    {
        public string session_id;
        public string userId;
        public long bonusId;
    }

    public class CollectBonusResponse
    {
        public long bonusId;
        public double bonusValue;
        public string bonusType;
        public string bonusOperationStatus;
        public double balance;
        public BonusInfo bonusInfo;
    }

    public class BonusInfo
    {
        public int mgapId;
        public double origTransactionAmount;
        public double winMultiplier;
        public int[][] reelsConfiguration;
        public int srPoints;
        public int origSrPoints;
        public double trCredits;
    }
}
