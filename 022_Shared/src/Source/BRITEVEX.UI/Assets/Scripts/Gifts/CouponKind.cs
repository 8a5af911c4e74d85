using SYDENOR.Common.SocialNetwork;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    /// <summary>
    /// Represent reward type that will come after successful redeem
    /// </summary>
    public enum CouponRewardType
    {
        /// <summary>  Is not presented in a response  </summary>
        Unknown,

        /// <summary>  Comes in transactions object Amount field  </summary>
        Coins,

        /// <summary>  Comes in transactions object Amount field  </summary>
        FreeSpins,

        /// <summary>  Amount in shared business feature <typeparamref name="SM.SecondCurrency.API"/> </summary>
        SecondCurrency,

        /// <summary>  Also determined by <c>GiftCardGiftType</c>.
        ///  Need to use endpoint: <c>POST user/v2/gcp/mysterygift/roll </c></summary>
        MysteryGift,

        /// <summary> Payment id comes in <paramref name="GiftAfterPurchasePaymentId"/> property </summary>
        GiftAfterPurchase,

        /// <summary>  
        /// Aliases of these cards are come in transactions object AdditionalData property
        /// Amount of card ids could vary, so, better to make sure the actual card amount
        /// </summary>
        CollectiblesCards,
    }

    public interface ICouponKindSocialTextComposer
    {
        bool IsSupported(CouponKind kind);

        string ComposeGiftBackText(CouponKind kind);

        string ComposeAppRequestText(CouponKind kind);
        string ComposeMessageTitle(CouponKind kind);

        ISocialMessage ComposeAppRequestMessage(CouponKind kind);
        ISocialMessage ComposeGiftBackMessage(CouponKind kind);
    }
}
