/*
 * Looks up the sticky scatter promotion's special scatter and sticked wild icons by pay table name
 * at game start; the promotion counts as enabled only when both ids were found.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    using GameNRE.Model;

    using Networking.Model;

    internal class StickyScatterPromoRepository : IPromotionRepository
    {
        /// <summary>
        /// -1 means not found; a later Initialize that misses a name keeps the previous id.
        /// </summary>
        public int PromotionSpecialScatterIconId = -1;
        public int PromotionStickedWildIconId = -1;

        private const string PromotionSpecialScatterIconName = "Sticky Scatter Promo Special Scatter";
        private const string PromotionStickedWildIconName = "Sticky Scatter Promo Sticked Wild";

        public bool PromoEnabled => PromotionSpecialScatterIconId >= 0 && PromotionStickedWildIconId >= 0;

        public void Initialize(StartGameResponseEx response)
        {
            if (response.PayTable != null)
            {
                NrePayTable icon = response.PayTable.GetIconByName(PromotionSpecialScatterIconName);
                if (icon != null)
                {
                    PromotionSpecialScatterIconId = icon.id;
                }

                icon = response.PayTable.GetIconByName(PromotionStickedWildIconName);
                if (icon != null)
                {
                    PromotionStickedWildIconId = icon.id;
                }
            }
        }

        /// <summary>
        /// Spin responses don't change these ids.
        /// </summary>
        public void SetResponse(SpinResponseEx response) { }
    }
}
