/*
 * Maps each benefit icon type to the asset name used to request its icon, and the name that keys
 * it in the repository. DefaultDynamicIconsProvider requests exactly these eleven names.
 */
using System.Collections.Generic;
using PaymentPageTemplate.API.Model;

namespace PaymentPageTemplate.DynamicAssets.DynamicIcons
{
    public static class DynamicIconsName
    {
        private const string SlotoCards = "slotoCards";
        private const string ShinyCards = "shinyCards";
        private const string SnakesDiceRoll = "snakesDiceRoll";
        private const string RaffleTikets = "raffleTikets";
        private const string RaffleTiketsGold = "raffleTiketsGold";
        private const string TrsPoints = "trsPoints";
        private const string SlotoClubPoints = "slotoClubPoints";
        private const string GiftCard = "giftCard";
        private const string TwoHrPower = "twoHrPower";
        private const string CollectAll = "collectAll";
        private const string ExtraPicks = "extraPicks";

        /// <summary>
        /// An icon type absent from this map is never requested by the default provider. Renaming a
        /// value changes both the name asked of the asset service and the key readers must use.
        /// </summary>
        public static readonly Dictionary<PaymentPageTemplateBenefitIconType, string> DefaultDynamicIconsMap =
            new Dictionary<PaymentPageTemplateBenefitIconType, string>
            {
                    {PaymentPageTemplateBenefitIconType.SlotoCards, SlotoCards},
                    {PaymentPageTemplateBenefitIconType.ShinyCards, ShinyCards},
                    {PaymentPageTemplateBenefitIconType.SnakesDiceRoll, SnakesDiceRoll},
                    {PaymentPageTemplateBenefitIconType.RaffleTikets, RaffleTikets},
                    {PaymentPageTemplateBenefitIconType.RaffleTiketsGold, RaffleTiketsGold},
                    {PaymentPageTemplateBenefitIconType.TrsPoints, TrsPoints},
                    {PaymentPageTemplateBenefitIconType.SlotoClubPoints, SlotoClubPoints},
                    {PaymentPageTemplateBenefitIconType.GiftCard, GiftCard},
                    {PaymentPageTemplateBenefitIconType.TwoHrPower, TwoHrPower},
                    {PaymentPageTemplateBenefitIconType.CollectAll, CollectAll},
                    {PaymentPageTemplateBenefitIconType.ExtraPicks, ExtraPicks}
            };
    }
}
