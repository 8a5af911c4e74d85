/*
 * Nested sections of the V3 transaction status payload: TransactionInfo holds the ticket and
 * TransactionDetails, whose bundleDetails maps SkuId values to per-bundle quantity and pricing
 * data. Every field has an initializer, so a freshly built instance holds no null nested objects
 * and no null bundle map.
 */
using System.Collections.Generic;

namespace BRITEVEX.Payments.API.Model.TransactionStatus.V3
{
    public class TransactionBundleInfo
    {
        public object additionalData = null;
        public double quantity = 0.0;
        public double paymentMultiplier = 0.0;
        public long saleDiscount = 0L;
        public bool rewarded = false;
    }

    public class TransactionDetails
    {
        public string userId = string.Empty;
        public int transactionSourceTypeId = 0;
        public int paymentPageId = 0;
        public int paymentOptionId = 0;
        public int paymentPageAttributeId = 0;
        public int paymentPageTypeId = 0;
        public double cost = 0.0;
        public long srPoints = 0L;
        public double totalRewards = 0.0;
        public Dictionary<SYDENOR.Common.Model.SkuId, TransactionBundleInfo> bundleDetails = new Dictionary<SYDENOR.Common.Model.SkuId, TransactionBundleInfo>();
    }

    public class TransactionInfo
    {
        public string transactionTicket = string.Empty;
        public TransactionDetails transactionDetails = new TransactionDetails();
    }
}
