/*
 * Promo code states; Available is 0, so it is the default.
 */
namespace BRITEVEX.Shared.PromoCode
{
    public enum PromoCodeState
    {
        Available,
        Active
    }
}
