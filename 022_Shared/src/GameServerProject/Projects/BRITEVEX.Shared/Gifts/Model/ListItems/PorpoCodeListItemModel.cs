/*
 * Base list-item model for a promo code, with one subclass per reward type (coins, piggy, gems) so
 * views can choose by type. FireProcess hands the code's data to subscribers.
 */
using System;
using SYDENOR.Common.UI.Controls.V3;
using BRITEVEX.PromoCodes.API.Model;

namespace BRITEVEX.Shared.Gifts.Model.ListItems
{
    public abstract class PromoCodeListItemModel
    {
        public readonly PromoCodeModel Data;

        /// <summary>
        /// It starts with a no-op handler, which is why FireProcess calls it without a null check.
        /// </summary>
        public event Action<PromoCodeModel> Process = (a) => {};

        protected PromoCodeListItemModel(PromoCodeModel data)
        {
            Data = data;
        }

        internal void FireProcess()
        {
            Process(Data);
        }

        public WebImageNode BackgroundImageNode;
    }

    public class CoinsPromoCodeListItemModel : PromoCodeListItemModel
    {
        public CoinsPromoCodeListItemModel(PromoCodeModel data) : base(data)
        {
        }
    }

    public class PiggyPromoCodeListItemModel : PromoCodeListItemModel
    {
        public PiggyPromoCodeListItemModel(PromoCodeModel data) : base(data)
        {
        }
    }

    public class GemsPromoCodeListItemModel : PromoCodeListItemModel
    {
        public GemsPromoCodeListItemModel(PromoCodeModel data) : base(data)
        {
        }
    }
}
