/*
 * Promo choice outcomes; Closed is zero and so the default.
 */
namespace BRITEVEX.ChoosePromo.API
{
    public enum ChoosePromoResult
    {
        Closed,
        Voted,
        DefaultChoice,
        WasNotShown,

        Unknown
    }
}
