/*
 * Turns promo-code data into list-item models. Each entry is mapped by reward type to its
 * subclass, null entries and entries of any other reward type are dropped, and the rest are
 * ordered by id, highest first.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Utils;
using BRITEVEX.PromoCodes.API.Model;

namespace BRITEVEX.Shared.Gifts.Model.ListItems
{
    public static class PromoCodeListItemModelBuilder
    {
        public static PromoCodeListItemModel[] CreateListItemModel(List<PromoCodeModel> data)
        {
            // Null or empty input returns the shared empty array.
            if (data == null || data.Count == 0)
                return Array<PromoCodeListItemModel>.Empty;

            var models = new List<PromoCodeListItemModel>();
            foreach (var model in data)
            {
                var item = CreateListItemModel(model);
                if(item != null)
                    models.Add(item);
            }

            return models.OrderByDescending(d => d.Data.Id).ToArray();
        }

        /// <summary>
        /// Converts the shared-layer models to API models first; null input stays null and yields
        /// the empty array.
        /// </summary>
        public static PromoCodeListItemModel[] CreateListItemModel(List<BRITEVEX.Shared.PromoCode.PromoCodeModel> data)
            => CreateListItemModel(data?.ConvertAll(BRITEVEX.Shared.PromoCode.PromoCodeModelExtensions.ToApiModel));

        private static PromoCodeListItemModel CreateListItemModel(PromoCodeModel data)
        {
            if (data == null)
                return null;

            switch (data.RewardType)
            {
                case RewardType.Coins:
                    return new CoinsPromoCodeListItemModel(data);
                case RewardType.Piggy:
                    return new PiggyPromoCodeListItemModel(data);
                case RewardType.Gems:
                    return new GemsPromoCodeListItemModel(data);

                // Unhandled reward types return null, which the caller filters out.
                default:
                    return null;
            }
        }

    }
}
