/*
 * Purchase sources 0 to 4; InApp, at 0, is the default value.
 */
namespace BRITEVEX.Analytics
{
    public enum PurchaseSourceType
    {
        InApp = 0,
        NotEnoughCoinsDialog = 1,
        PersonalizedOffer = 2,
        DoubleXP = 3,
        BuyCoinsButton = 4   
    }
}
