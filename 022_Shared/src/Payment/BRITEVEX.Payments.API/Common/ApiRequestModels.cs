/*
 * Request and response shapes for creating transactions, fetching payment pages and querying
 * transaction status, plus a few small value types used with them. Two payment page shapes sit
 * side by side: the generic PaymentPage<T>, whose options carry a typed SKU payload, and
 * PaymentPageV3, whose options carry a bundle of loosely typed items. Both page types expose image
 * URL getters that return an empty string instead of null. PaymentPageV3 also fills every field
 * with a placeholder at construction, while PaymentPage<T> leaves its fields null until assigned.
 */
using System.Collections.Generic;

namespace BRITEVEX.Payments.API.Model
{
    public class ClientTokenResponse
    {
        public string status;
        public string token;
    }

    public class CreateTransactionRequest
    {
        /// <summary>
        /// As a const it is implicitly static and not part of any instance; unlike
        /// GetTransactionStatusRequest, the version here cannot vary per request.
        /// </summary>
        public const string apiVersion = "2.0";

        public string userId;
        public string sessionId;

        public int paymentPageId;
        public int paymentOptionId;

        public int transactionSourceTypeId;

        public int inAppId;

        public int gameId;
        public int gameSubId;
    }

    public class CreateTransactionResponse
    {
        public string status;
        public string transactionTicket;
    }

    public class GetPaymentPageRequest
    {
        public const string apiVersion = "2.0";

        public string userId;
        public string sessionId;

        public int paymentPageType;
        public int screenResolutionId;

        public string paymentPageHash;
    }

    /// <summary>
    /// userTier is nullable so an absent tier stays distinct from tier 0; GetPaymentPageResponseV3
    /// uses a plain int instead.
    /// </summary>
    public class GetPaymentPageResponse<T>
    {
        public int? userTier;
        public int paymentPageType;
        public PaymentPage<T> paymentPage;
        public string paymentPageHash;

    }

    /// <summary>
    /// Generic page whose options carry SKU data of type T; none of its reference fields has an
    /// initializer, so each stays null until assigned.
    /// </summary>
    public class PaymentPage<T>
    {
        public const int PaymentOptionsMaxCount = 6;

        public int pageId;

        public DialogConfiguration dialogConfiguration;

        public LocalizedImagesUrls localizedImagesUrls;

        public long statusChangeTS;

        public string status;

        public List<Option<T>> options;

        /// <summary>
        /// Returns an empty string when either the URL container or the URL itself is null, so
        /// callers never receive null.
        /// </summary>
        public string GetBackgroundUrl()
        {
            if (localizedImagesUrls == null)
            {
                return string.Empty;
            }

            return localizedImagesUrls.backgroundUrl ?? string.Empty;
        }

        /// <summary>
        /// Same null handling as GetBackgroundUrl, applied to the buy button URL.
        /// </summary>
        public string GetBuyButtonUrl()
        {
            if (localizedImagesUrls == null)
            {
                return string.Empty;
            }

            return localizedImagesUrls.buyButtonUrl ?? string.Empty;
        }
    }
    public class DialogConfiguration
    {
        /// <summary>
        /// These three fields are typed as object, so any value can be held and consumers must
        /// check its runtime type before use.
        /// </summary>
        public object imageUrl;
        public object title;
        public object description;
    }

    public class LocalizedImagesUrls
    {
        public string buyButtonUrl;
        public string tierIconUrl;
        public string closeButtonUrl;
        public string radioButtonUrl;
        public string quickBuyBackgroundUrl;
        public string backgroundUrl;
        public string boosterBoxUrl;
        public string size;
        /// <summary>
        /// Nullable so a missing asset id is distinct from an id of zero.
        /// </summary>
        public long? assetId;
    }

    public class SkuData<T>
    {
        public int id;
        public string name;
        public T data;
        public string pageType;
    }

    /// <summary>
    /// Option shape for PaymentPage&lt;T&gt;; skuData holds the typed payload, and discount and
    /// undiscounted quantity sit on the option itself.
    /// </summary>
    public class Option<T>
    {
        public int optionId;
        public double discountPercentage;
        public long basicCoins;
        public long quantityWithoutDiscount;
        public CurrencyId currencyId;
        public long quantity;
        public double cost;
        public string mobileProductName;
        public long srPoints;
        public double totalRewards;
        public SkuData<T> skuData;
        public bool defaultOption;
        public long pageAttributeId;

        /// <summary>
        /// True only for CurrencyId.Gems; every other currency id gives false.
        /// </summary>
        public bool IsBuyingWithSecondCurrency => currencyId == CurrencyId.Gems;
    }

    public class GameData
    {
        public int gameId;
        public int gameSubId;
    }

    public class LottoPremiumData
    {
        public long id;
        public string name;
        public object data;
    }

    public class BonusData
    {
        public bool mgapOn;
        public bool cocktailBonusOn;
        public double promocodeDiscount;
    }

    public class GetPaymentPageResponseV3
    {
        public int userTier;
        public int paymentPageType;
        public PaymentPageV3 paymentPage;
        public string paymentPageHash;
    }

    /// <summary>
    /// Unlike PaymentPage&lt;T&gt;, its constructor fills every field with a non-null placeholder,
    /// so a default-built page needs no null checks on first use.
    /// </summary>
    public class PaymentPageV3
    {
        public const int PaymentOptionsMaxCount = 6;

        public int pageId;

        public DialogConfiguration dialogConfiguration;

        public LocalizedImagesUrls localizedImagesUrls;

        public long statusChangeTS;

        public string status;

        public OptionV3[] options;

        /// <summary>
        /// One shared instance built by the default constructor; its fields are public and mutable,
        /// so writing to it changes it for every holder of Empty.
        /// </summary>
        public static readonly PaymentPageV3 Empty = new PaymentPageV3();

        /// <summary>
        /// Sets page id and status timestamp to -1, and uses empty objects, empty text and an empty
        /// options array in place of null.
        /// </summary>
        public PaymentPageV3()
        {
            pageId = -1;
            dialogConfiguration = new DialogConfiguration();
            localizedImagesUrls = new LocalizedImagesUrls();
            statusChangeTS = -1;
            status = string.Empty;
            options = Core.Utils.Array<OptionV3>.Empty;
        }

        public string GetBackgroundUrl()
        {
            // The null-conditional access still guards against localizedImagesUrls being set to
            // null after construction.
            return localizedImagesUrls?.backgroundUrl ?? string.Empty;
        }

        public string GetBuyButtonUrl()
        {
            return localizedImagesUrls?.buyButtonUrl ?? string.Empty;
        }
    }

    /// <summary>
    /// Option shape for PaymentPageV3: carries cost and oldCost plus a bundle of items in place of
    /// a single typed SKU payload.
    /// </summary>
    public class OptionV3
    {
        public int optionId;
        public long basicCoins;
        public CurrencyId currencyId;
        public double cost;
        public double oldCost;
        public string mobileProductName;
        public long srPoints;
        public long hints;
        public double totalRewards;
        public bool defaultOption;
        public long pageAttributeId;
        public BundleData bundle;

        /// <summary>
        /// Same rule as IsBuyingWithSecondCurrency: true only for CurrencyId.Gems.
        /// </summary>
        public bool IsBuyingWithGems => currencyId == CurrencyId.Gems;
    }

    public class BundleData
    {
        public int bundleId;
        public List<BundleItemData> bundleItems;
    }

    public class BundleItemData
    {
        public int skuId;
        /// <summary>
        /// Untyped key-value payload; values are boxed objects that consumers must cast.
        /// </summary>
        public Dictionary<string, object> skuData;
        public double discountPercentage;
        public long quantity;
        public long quantityWithoutDiscount;
    }

    public class GetTransactionStatusRequest
    {
        /// <summary>
        /// An instance field, unlike the const in the create and page requests, so the caller
        /// chooses the version, for example one of the PaymentApiVersion values.
        /// </summary>
        public string apiVersion;

        public string userId;
        public string sessionId;

        public string transactionTicket;
    }

    /// <summary>
    /// Immutable price snapshot; cost, old cost, currency and affordability are fixed at
    /// construction.
    /// </summary>
    public class OptionalPrice
    {
        public readonly double Cost;
        public readonly double OldCost;
        public readonly CurrencyId CurrencyId;
        public readonly bool IsAffordable;

        public OptionalPrice(double cost, double oldCost, CurrencyId currencyId, bool isAffordable)
        {
            Cost = cost;
            OldCost = oldCost;
            CurrencyId = currencyId;
            IsAffordable = isAffordable;
        }
    }

    /// <summary>
    /// The version strings are static readonly fields rather than consts, so they cannot appear in
    /// switch case labels or attribute arguments.
    /// </summary>
    public class PaymentApiVersion
    {
        public static readonly string V2 = "2.0";
        public static readonly string V2_1 = "2.1";
        public static readonly string V3 = "3.0";
    }
}
