/*
 * Two enums with explicit values: promo code state, and reward type.
 */
namespace BRITEVEX.PromoCodes.API.Model
{
    public enum PromoCodeState
    {
        Available = 0,
        Active = 1
    }

    public enum RewardType
    {
        Coins = 0,
        Piggy = 1,
        Gems = 2
    }
}
