/*
 * Maps a SKU id to its payment type through a switch; any SKU without a case is logged as an error
 * and yields PaymentType.Unknown rather than throwing.
 */
using JetBrains.Annotations;
using SYDENOR.Common.Model;
using BRITEVEX.Payments.API.Model;
using XLog;

namespace BRITEVEX.Payments.API.Converter
{
    public static class SkuIdToPaymentTypeConverter
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SkuIdToPaymentTypeConverter");

        public static PaymentType Convert(SkuId sku)
        {
            switch (sku)
            {
                case SkuId.Coins:
                {
                    return PaymentType.Coins;
                }
                case SkuId.MegaBonanza:
                {
                    return PaymentType.MegaBonanza;
                }
                case SkuId.LevelBoom:
                {
                    return PaymentType.LevelBoom;
                }
                case SkuId.StarDice:
                {
                    return PaymentType.StarDice;
                }
                // The gems SKU maps to the second currency offer type, not a type named after
                // gems.
                case SkuId.Gems:
                {
                    return PaymentType.SecondCurrencyOffer;
                }
                // Both lucky spin SKUs map to one payment type.
                case SkuId.LuckySpin:
                case SkuId.LuckySpinLegacy:
                {
                    return PaymentType.LuckySpin;
                }
                case SkuId.PointsBarPlus:
                {
                    return PaymentType.ChallengesPointsBarPlus;
                }
                case SkuId.SlotoStoriesChoice:
                {
                    return PaymentType.Stories;
                }
            }

            // Reached for every SKU without a case, including values added to SkuId later, so
            // callers must handle Unknown.
            Log.Error("Impossible convert sku " + sku + " to payment type");
            return PaymentType.Unknown;
        }
    }
}
