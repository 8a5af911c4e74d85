/*
 * Piggy bank state: balance, goal, popup flag and creation time. piggyCap and promotionBalance are
 * nullable and may be absent.
 */
namespace BRITEVEX.Shared.API.Model.PiggyBank
{
    public class GetPiggyBankResponse
    {
        public double balance;
        public bool isPiggyBankPopupShown;
        public long bankCreationTimestamp;
        public double goal;
        public double? piggyCap;
        public double? promotionBalance;
    }
}
