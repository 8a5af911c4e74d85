/*
 * Offer filter with a numeric range, an equality value and a kind. Setting offerFilterTypeId also
 * sets FilterType by looking the string up in a static table. Unmatched or null ids become
 * Unknown.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class Filter
    {
        private string _offerFilterTypeId;
        
        public double minValue;
        public double maxValue;
        public string equalValue;
        /// <summary>
        /// A public field, so assigning it directly can make it disagree with offerFilterTypeId.
        /// </summary>
        public FilterType FilterType;

        public string offerFilterTypeId
        {
            get { return _offerFilterTypeId; }
            set
            {
                _offerFilterTypeId = value;
                // The null check comes first because Dictionary lookups throw on a null key.
                // TryGetValue writes the enum's default into FilterType on a miss, hence the
                // explicit reset. For example, "LEVEL" gives Level, while "level" gives Unknown
                // because the default comparer is case-sensitive.
                if (value == null || !FilterTypeMap.TryGetValue(value, out this.FilterType))
                {
                    this.FilterType = FilterType.Unknown;
                }
            }
        }

        private static readonly Dictionary<string, FilterType> FilterTypeMap = new Dictionary<string, FilterType>
        {
            {"LEVEL", FilterType.Level},
            {"TRANSACTION_COUNT", FilterType.TransactionCount},
            {"DAYS_FROM_INSTALLATION_DATE", FilterType.DaysFromInstallationDate},
            {"LAST_LOG_IN", FilterType.LastLogIn},
            {"BALANCE", FilterType.Balance},
            {"DAYS_FROM_LAST_PAYMENT", FilterType.DaysFromLastPayment},
            {"TOTAL_PAYMENTS", FilterType.TotalPayments},
            {"AVERAGE_PAYMENTS", FilterType.AveragePayments},
            {"AVAILABLE_SN_CREDIT_AMOUNT", FilterType.AvailableSnCreditAmount},
            {"LAST_PAYMENT_AMOUNT", FilterType.LastPaymentAmount},
            {"LAST_PAYMENT_DATE", FilterType.LastPaymentDate},
            {"CHEATERS", FilterType.Cheaters},
            {"LOYALTY_STATUS", FilterType.LoyaltyStatus},
            {"LOYALTY_POINTS", FilterType.LoyaltyPoints},
            {"USER_ID", FilterType.UserId},
            {"OPTIMOVE", FilterType.Optimove},
            {"UNKNOWN", FilterType.Unknown}
        };
    }
}
