/*
 * Personal offer model built from the offer response. The constructor sets the identity fields.
 * Most other values, such as attribute id, product name, cost, coins, asset id and benefit flags,
 * are read on demand from PaymentPageTemplateModel. That property starts as
 * PaymentPageTemplateModel.Empty, and the service assigns the real payment page after
 * construction. Until then, the derived values come from the empty page.
 */
using System;
using System.IO;
using System.Linq;

using Core.Utils;

using Evtero;

using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;

using SYDENOR.Common.Logging;

using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.API.Model.PersonalOffers;
using BRITEVEX.Shared.PersonalOffersV2.Model;

namespace BRITEVEX.Shared.PersonalOffersFacelift.Model
{
    public class PersonalOfferFaceliftModel : IPersonalOfferModel
    {
        public PaymentPageTemplateModel PaymentPageTemplateModel { get; set; }

        /// <summary>
        /// All-zero instance: OfferId 0, so the service treats it as no offer, and an EndTime of
        /// DateTime.MinValue, so HasExpired is always true.
        /// </summary>
        public static readonly PersonalOfferFaceliftModel Empty = new PersonalOfferFaceliftModel(DateTime.MinValue, false, 0, 0, 0, false);

        public PersonalOfferFaceliftModel(
            DateTime endTime, 
            bool shown, 
            long offerId, 
            int paymentPageId, 
            int offerTypeId,
            bool takeOrLeave)
        {
            EndTime = endTime;
            Shown = shown;
            OfferId = offerId;
            PaymentPageId = paymentPageId;
            // The number is cast straight to the enum. A value that matches no named member is
            // kept as its raw number.
            OfferTypeId = (PersonalOfferType)offerTypeId;
            TakeOrLeave = takeOrLeave;
            // Starts with the empty page so the derived getters have a model to read before the
            // service assigns the real one.
            PaymentPageTemplateModel = PaymentPageTemplateModel.Empty;
            Offer = new UserOffer();
        }

        /// <summary>
        /// To support PersonalOfferModel for compatibility
        /// </summary>
        public PaymentPage PaymentPage
        {
            // Each read returns a new empty PaymentPage, and assignments are discarded. The real
            // payment data lives in PaymentPageTemplateModel.
            get { return new PaymentPage(); }
            set { }
        }

        public System.DateTime EndTime { get; }

        /// <summary>
        /// The stream is ignored. The service still calls this after downloading the offer's
        /// background asset.
        /// </summary>
        public void InitializeUserOffer(Stream bgStream)
        {
        }

        /// <summary> Client shows offer window</summary>
        public bool Shown { get; set; }

        public long OfferId { get; set; }



        public int PaymentPageId { get; set; }

        public PersonalOfferType OfferTypeId { get; set; }

        public UserOffer Offer { get; set; }

        public long AttributeId
        {
            get
            {
                // Taken from the first payment option of the attached page, so it changes when
                // PaymentPageTemplateModel is replaced.
                return PaymentPageTemplateModel.FirstPaymentOption.PageAttributeId;
            }
        }

        public string MobileProductID
        {
            get
            {
                return PaymentPageTemplateModel.FirstPaymentOption.MobileProductName;
            }
        }

        public bool TakeOrLeave { get; set; }

        public bool IsCocktailBonus
        {
            get
            {
                // True when any benefit on the first payment card has SkuId 10003.
                return PaymentPageTemplateModel.FirstPaymentCard.Benefits
                            .Any(b => (long)b.SkuId == 10003L);
            }
        }

        public long CoinsAmount
        {
            get
            {
                // Takes the first main coins benefit of the first payment option. If there is
                // none, FirstOrDefault gives null and the amount falls back to 0.
                var paymentPageTemplateBenefitBase = (PaymentPageTemplateBenefitDataAmountBase)PaymentPageTemplateModel.FirstPaymentOption.GetMainBenefits<PaymentPageTemplateBenefitDataCoinsModel>().FirstOrDefault();
                return paymentPageTemplateBenefitBase?.Amount ?? 0L;
            }
        }

        public double Cost => PaymentPageTemplateModel.FirstPaymentOption.Cost;

        public bool HasExpired
        {
            // Compared with UtcNow, so EndTime is expected in UTC. For example, an EndTime of
            // 10:00 UTC read at 10:05 UTC counts as expired.
            get { return EndTime < DateTime.UtcNow; }
        }

        public long AssetId
        {
            get
            {
                // Parses the page's asset id string. Null or non-numeric text gives 0 instead of
                // throwing.
                return long.TryParse(PaymentPageTemplateModel.DynamicUi.AssetId, out var assetId) ? assetId : 0L;
            }
        }

        public long SrPoints
        {
            get
            {
                // Reads the amount of the first card benefit with SkuId 10001, or 0 when no such
                // benefit exists.
                return PaymentPageTemplateModel.FirstPaymentCard.Benefits.FirstOrDefault(x => (long)x.SkuId == 10001L)?.GetBenefitData<PaymentPageTemplateBenefitDataTrsPointsModel>().Amount ?? 0L;
            }
        }
    }
}
