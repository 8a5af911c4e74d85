/*
 * Indication contract that sets a second currency amount, or a previous amount with a discount
 * percentage.
 */
namespace BRITEVEX.Shared.Benefits
{
   public interface ISecondCurrencyBenefitIndication
    {
        void SetSecondCurrencyAmount(long amount);

        void SetSecondCurrencyDiscount(long wasAmount, double discountPercentage);
    }
}
