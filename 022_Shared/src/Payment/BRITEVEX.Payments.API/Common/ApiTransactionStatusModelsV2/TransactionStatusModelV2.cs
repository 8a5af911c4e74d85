/*
 * ITransactionStatusModel over the nested V3 status payload; most properties read through
 * transactionInfo.transactionDetails on every access rather than caching. PurchaseSpecificInfo is
 * computed on each read from the bundle map keyed by SkuId. GetMainQuantity reads the coins
 * bundle, or the gems bundle on gems pages, while GetQuantity prefers the piggy bundle plus any
 * piggy pinata bundle. Only TransactionTicket, IsBundlePresent and GetMainQuantity allow missing
 * nested sections; the other getters expect transactionInfo and transactionDetails to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SYDENOR.Common.Model;

namespace BRITEVEX.Payments.API.Model.TransactionStatus.V3
{
    public class TransactionStatusModelV3 : ITransactionStatusModelV3, ITransactionStatusModel
    {
        private readonly string _status;
        private readonly string _message;
        private readonly TransactionInfo _transactionInfo;
        private readonly TransactionAdditionalInfo _transactionAdditionalInfo;

        public TransactionStatusModelV3(string status, string message, TransactionInfo transactionInfo, TransactionAdditionalInfo transactionTransactionAdditionalInfo)
        {
            _status = status;
            _message = message;
            _transactionInfo = transactionInfo;
            _transactionAdditionalInfo = transactionTransactionAdditionalInfo;
        }

        public string Status => _status;
        public string TransactionTicket => _transactionInfo?.transactionTicket;
        public string Message => _message;
        public int? TransactionSourceTypeId => _transactionInfo.transactionDetails.transactionSourceTypeId;
        public int PaymentPageId => _transactionInfo.transactionDetails.paymentPageId;
        public int PaymentOptionId => _transactionInfo.transactionDetails.paymentOptionId;
        public int PaymentPageAttributeId => _transactionInfo.transactionDetails.paymentPageAttributeId;
        /// <summary>
        /// Takes the key of the first entry in enumeration order, which Dictionary does not
        /// promise, and Convert.ToInt32 turns that SkuId into its numeric value; an empty bundle
        /// map makes ElementAt throw.
        /// </summary>
        public int SkuId => Convert.ToInt32(_transactionInfo.transactionDetails.bundleDetails.ElementAt(0).Key);
        public long SrPoints => _transactionInfo.transactionDetails.srPoints;
        public string UserId => _transactionInfo.transactionDetails.userId;
        public double Cost => _transactionInfo.transactionDetails.cost;
        public int PaymentPageTypeId => _transactionInfo.transactionDetails.paymentPageTypeId;
        /// <summary>
        /// Builds a new object on every read; currentBalance and gameSubId stay zero.
        /// </summary>
        public PurchaseSpecificInfo PurchaseSpecificInfo => new PurchaseSpecificInfo()
        {
            coinsAdded = GetQuantity(),
            paymentQuantity = GetMainQuantity()
        };
        public TransactionAdditionalInfo AdditionalInfo => _transactionAdditionalInfo;


        /// <summary>
        /// The id here comes from a non-nullable int, so the null test always passes and, under the
        /// same Enum.TryParse rule as TransactionStatusModel, any integer parses.
        /// </summary>
        public bool TryGetTransactionSourceType(out TransactionSourceType transactionSourceType)
        {
            transactionSourceType = default(TransactionSourceType);

            return TransactionSourceTypeId != null && System.Enum.TryParse(TransactionSourceTypeId.ToString(), out transactionSourceType);
        }

        /// <summary>
        /// Returns false instead of throwing when any level of the nested payload is missing.
        /// </summary>
        public bool IsBundlePresent(SkuId skuId)
        {
            if (_transactionInfo == null || _transactionInfo.transactionDetails == null || _transactionInfo.transactionDetails.bundleDetails == null)
                return false;

            return _transactionInfo.transactionDetails.bundleDetails.ContainsKey(skuId);
        }

        /// <summary>
        /// Indexes directly, so an absent SKU throws KeyNotFoundException; check IsBundlePresent
        /// first, as GetMainQuantity does.
        /// </summary>
        public TransactionBundleInfo GetBundleInfo(SkuId skuId)
        {
            return _transactionInfo.transactionDetails.bundleDetails[skuId];
        }

        private double GetMainQuantity()
        {
            // These checks must stay ahead of PaymentPageTypeId below, which dereferences the same
            // path.
            if (_transactionInfo == null || _transactionInfo.transactionDetails == null || _transactionInfo.transactionDetails.bundleDetails == null)
                return 0.0;

            // The coins bundle is the default; only Gems and GemsNew pages switch to the gems
            // bundle, so a Gems page with a gems bundle quantity of 500 yields 500 and a missing
            // bundle yields 0.
            SkuId skuToCheck = SYDENOR.Common.Model.SkuId.Coins;
            if (PaymentPageTypeId == (int)PaymentPageType.Gems || PaymentPageTypeId == (int)PaymentPageType.GemsNew)
            {
                skuToCheck = SYDENOR.Common.Model.SkuId.Gems;
            }

            if (!IsBundlePresent(skuToCheck))
                return 0.0;

            return GetBundleInfo(skuToCheck).quantity;
        }

        private double GetQuantity()
        {
            // Reads the bundle map before any null check, so it expects transactionDetails and
            // bundleDetails to be present.
            if (TryGetPiggyQuantity(_transactionInfo.transactionDetails.bundleDetails, out double piggyQuantity))
                return piggyQuantity;

            return GetMainQuantity();
        }

        /// <summary>
        /// Piggy takes priority over the main quantity whenever its bundle exists, and the pinata
        /// quantity is added only alongside piggy: piggy 1000 with pinata 250 gives 1250, while
        /// pinata alone returns false and the caller falls back to the coins or gems amount.
        /// </summary>
        private static bool TryGetPiggyQuantity(IReadOnlyDictionary<SkuId, TransactionBundleInfo> bundleDetails, out double piggyQuantity)
        {
            piggyQuantity = 0.0;

            TransactionBundleInfo piggyBundleInfo;
            if (bundleDetails.TryGetValue(SYDENOR.Common.Model.SkuId.Piggy, out piggyBundleInfo))
            {
                piggyQuantity = piggyBundleInfo.quantity;

                if (bundleDetails.TryGetValue(SYDENOR.Common.Model.SkuId.PiggyPinata, out piggyBundleInfo))
                {
                    piggyQuantity += piggyBundleInfo.quantity;
                }

                return true;
            }

            return false;
        }
    }
}
