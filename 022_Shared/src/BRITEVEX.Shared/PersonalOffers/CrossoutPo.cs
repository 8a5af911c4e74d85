/*
 * Names the cross-out area of an offer; None is -1, not zero.
 */
namespace BRITEVEX.Shared.PersonalOffers
{
    public enum CrossoutPo
    {
        None = -1,
        Both = 0,
        FirstDynamicArea = 1,
        SecondDynamicArea = 2,
    }
}
