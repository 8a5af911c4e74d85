/*
 * Data model for a version-2 personal offer as delivered by the server: the offer carries a
 * payment page, whose options each hold a bundle of SKU items. PersonalOfferV2 extends the older
 * PersonalOffer. InitializeUserOffer projects the v2 data onto that older shape by picking a
 * default option and its first bundle item, then filling Offer, attributeId, srPoints and EndTime.
 * That call must run before code reads those inherited values. It throws AppException when no
 * option or no bundle item exists. Offers compare equal by offerId alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffers.Model;
using BRITEVEX.Shared.API.Model.PersonalOffers;

namespace BRITEVEX.Shared.PersonalOffersV2.Model
{
    public class PaymentPage
    {
        public DialogConfiguration dialogConfiguration;

        public LocalizedImagesUrls localizedImagesUrls;

        public List<PaymentPageOption> options;

        public int pageId;

        public string status;

        public long statusChangeTs;

        public double tierMultiplier;
    }

    public class PaymentPageOption
    {
        public Bundle bundle;

        public double cost;

        public int currencyId;

        public bool defaultOption;

        public string mobileProductName;

        public double oldCost;

        public int optionId;

        public int pageAttributeId;

        public int paymentTypeId;

        public int srPoints;

        public double totalRewards;
    }

    public class Bundle
    {
        public int bundleId;

        public List<BundleItem> bundleItems;
    }

    public class BundleItem
    {
        public double discountPercentage;

        public long quantity;

        public long quantityWithoutDiscount;

        public int skuId;

        public SkuData skuData;
    }

    public class SkuData
    {
        public int packageId;

        public bool cocktailBonusOn;
    }

    public class PersonalOfferV2 : PersonalOffer
    {
        public int timeToFinishInSec;

        public long offerId;

        public PaymentPage paymentPage;

        public bool takeOrLeave;

        public double srPoints;

        public int attributeId;

        public long AssetId
        {
            // Falls back to 0 when the payment page or its localized image URLs are missing.
            get { return paymentPage?.localizedImagesUrls?.assetId ?? 0; }
        }

        /// <summary>
        /// Two nulls are equal through the reference check, and a null against a non-null is
        /// unequal. Otherwise only offerId is compared, so an offer with changed fields but the
        /// same id counts as equal.
        /// </summary>
        public static bool AreEquals(PersonalOfferV2 left, PersonalOfferV2 right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left == null || right == null)
            {
                return false;
            }

            return left.offerId == right.offerId;
        }

        /// <summary>
        /// For backward compatibility with the PO v1
        /// </summary>
        [Obsolete("Backward compatibility with the PO v1")]
        public void InitializeUserOffer(System.IO.Stream background)
        {
            PaymentPageOption defaultOption = null;
            if (paymentPage != null && paymentPage.options != null)
            {
                // Prefers the option flagged defaultOption and otherwise takes the first option.
                // For example, options [A(false), B(true)] give B, and [A(false), C(false)] give
                // A.
                defaultOption = paymentPage.options.FirstOrDefault(o => o.defaultOption) ??
                    paymentPage.options.FirstOrDefault();
            }
            
            if (defaultOption == null)
            {
                throw new AppException("PersonalOffer must have defaultOption.");
            }

            BundleItem defaultBundleItem = null;
            // Only the first bundle item is used for the v1 projection; any further items are
            // ignored here.
            if (defaultOption.bundle != null && defaultOption.bundle.bundleItems != null)
            {
                defaultBundleItem = defaultOption.bundle.bundleItems.FirstOrDefault();
            }

            if (defaultBundleItem == null)
            {
                throw new AppException("PersonalOffer's defaultOption must have defaultBundleItem.");
            }

            // The cast on discountPercentage truncates toward zero, so 12.9 becomes 12 in
            // discountPercent.
            Offer = new UserOffer
            {
                imageStream = background,
                imageUrl = string.Empty,
                basicCoinsAmount = defaultBundleItem.quantityWithoutDiscount,
                offerCoinsAmount = defaultBundleItem.quantity,
                offerCoinsCost = defaultOption.cost,
                discountPercent = (int)defaultBundleItem.discountPercentage,
                mobileProductID = defaultOption.mobileProductName,
                offerId = offerId
            };

            attributeId = defaultOption.pageAttributeId;
            srPoints = defaultOption.srPoints;

            // EndTime counts from when this method runs, not from when the server produced the
            // offer; timeToFinishInSec = 3600 gives now plus one hour.
            EndTime = DateTime.UtcNow + TimeSpan.FromSeconds(timeToFinishInSec);
        }
    }
}
