/*
 * Mutable piggy bank state; IsFull needs a positive capacity, so capacity 0 with balance 5 is
 * never full.
 */
namespace BRITEVEX.PiggyBank.API.Model
{
    public class PiggyBankModel
    {
        public double Balance;
        public double PromotionBalance;
        public double Capacity;
        public double PromoCodeMultiplier;
        public double Goal;

        public bool IsFull => Capacity > 0.00001f && Balance >= Capacity;

        public static readonly PiggyBankModel Empty = new PiggyBankModel();
    }
}
