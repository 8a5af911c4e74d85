/*
 * Immutable pair of a currency and a cost, used as a payment option's alternative price; Empty is
 * one shared instance holding CurrencyId.Unknown and a cost of zero.
 */
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.SlotoStore.Core.Model.PaymentPage
{
    public class SlotoStoreAlternativePriceModel
    {
        public static readonly SlotoStoreAlternativePriceModel Empty = new SlotoStoreAlternativePriceModel( CurrencyId.Unknown, 0 );

        public readonly CurrencyId AlternativeCurrencyId;
        public readonly double AlternativeCost;

        public SlotoStoreAlternativePriceModel( CurrencyId alternativeCurrencyId, double alternativeCost )
        {
            AlternativeCurrencyId = alternativeCurrencyId;
            AlternativeCost = alternativeCost;
        }
    }
}
