/*
 * Holds an immutable view of a promo code, built from the server's PromoCodeData, with the title,
 * expiry and state supplied separately by the caller.
 */
namespace BRITEVEX.Shared.PromoCode
{
    using System;
    using API.Model.Promocode;
    using BRITEVEX.PromoCodes.API.Dto;

    public class PromoCodeModel
    {
        private const int PercentMultiplier = 100;

        /// <summary>
        /// A shared instance made by the private constructor, so every field keeps its default: Id
        /// 0, Multiplier 0, null strings and a null ExpireDate.
        /// </summary>
        public static readonly PromoCodeModel Empty = new PromoCodeModel();

        public readonly long Id;

        public readonly double Multiplier;

        public readonly string Title;

        public readonly string Subtitle;

        public readonly double FromCost;

        public readonly double ToCost;

        public readonly DateTime? ExpireDate;

        public readonly PromoCodeState State;

        public readonly string BackgroundUrl;

        public readonly RewardType RewardType;

        public PromoCodeModel(PromoCodeData promoCodeData, string title, DateTime? expiteDate, PromoCodeState state)
        {
            Id = promoCodeData.promocodeId;
            // Converts the fraction to a percentage, so 0.15 becomes 15. Math.Round rounds halves
            // to even, so 0.125 gives 12.5 and then 12.
            Multiplier = Math.Round(promoCodeData.multiplier * PercentMultiplier);
            Title = title;
            Subtitle = promoCodeData.subtitle;
            State = state;
            FromCost = promoCodeData.fromCost;
            ToCost = promoCodeData.toCost;
            ExpireDate = expiteDate;
            BackgroundUrl = promoCodeData.backgroundMobileUrl;
            // This is a plain enum cast, so an id with no matching RewardType member is kept as an
            // unnamed value rather than rejected.
            RewardType = (RewardType) promoCodeData.rewardTypeId;
        }

        private PromoCodeModel()
        {
        }
    }
}
