/*
 * Converts a local promo code model into the API model. Null maps to null and the local Empty
 * instance maps to the API's Empty. Any other model is copied into a PromoCodeData, with its
 * multiplier divided by 100, and wrapped together with its title, expiry date and state.
 */
namespace BRITEVEX.Shared.PromoCode
{
    using ApiPromoCodeModel = BRITEVEX.PromoCodes.API.Model.PromoCodeModel;
    using ApiPromoCodeState = BRITEVEX.PromoCodes.API.Model.PromoCodeState;
    using PromoCodeData = BRITEVEX.PromoCodes.API.Dto.PromoCodeData;

    public static class PromoCodeModelExtensions
    {
        /// <summary>
        /// Divisor for the multiplier; for example, 150 becomes 1.5.
        /// </summary>
        private const double PercentMultiplier = 100;

        public static ApiPromoCodeModel ToApiModel(this PromoCodeModel model)
        {
            if (model == null)
            {
                return null;
            }

            // Empty is matched by reference, so a separate model with the same values is still
            // converted field by field.
            if (ReferenceEquals(model, PromoCodeModel.Empty))
            {
                return ApiPromoCodeModel.Empty;
            }

            var data = new PromoCodeData
            {
                promocodeId = model.Id,
                multiplier = model.Multiplier / PercentMultiplier,
                fromCost = model.FromCost,
                toCost = model.ToCost,
                title = model.Title,
                subtitle = model.Subtitle,
                backgroundMobileUrl = model.BackgroundUrl,
                rewardTypeId = (int) model.RewardType
            };

            // State is converted through its integer value, so the local and API state enums must
            // keep the same numbers. The title is passed both inside data and as a separate
            // argument.
            return new ApiPromoCodeModel(data, model.Title, model.ExpireDate, (ApiPromoCodeState) (int) model.State);
        }
    }
}
