/*
 * Purchase sources numbered 0 to 4, InApp through BuyCoinsButton.
 */
namespace BRITEVEX.Shared.Analytics
{
    public enum PurchaseSourceType
    {
        InApp,
        NotEnoughCoinsDialog,
        PersonalizedOffer,
		DoubleXP,
        BuyCoinsButton,
    }
}
