/*
 * Builds personal offer models with no stored state. BuildPersonalOfferModel validates a raw DTO
 * and turns its remaining time into an absolute UTC expiration. BuildPersonalOfferViewModel
 * combines an offer with a payment page template, reading the first payment option and first
 * payment card. Invalid or missing input gives the shared Empty instances instead of null.
 */
using System;
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Model;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Shared.PersonalOffers.Model.Dto;

namespace BRITEVEX.Shared.PersonalOffers.Service
{
    public class PersonalOffersModelBuilder
    {
        /// <summary>
        /// The checks compare references, so only the shared Empty singletons short-circuit. Any
        /// other instance continues, even if its contents are blank.
        /// </summary>
        public PersonalOfferViewModel BuildPersonalOfferViewModel(PersonalOfferModel offerModel, PaymentPageTemplateModel templateModel)
        {
            if (ReferenceEquals(offerModel, PersonalOfferModel.Empty) || ReferenceEquals(templateModel, PaymentPageTemplateModel.Empty))
                return PersonalOfferViewModel.Empty;

            // Takes the first coins main benefit of the first payment option, or the Empty
            // instance when there is none.
            var coinsBenefit = templateModel.FirstPaymentOption.GetMainBenefits<PaymentPageTemplateBenefitDataCoinsModel>().FirstOrDefault() ?? PaymentPageTemplateBenefitDataCoinsModel.Empty;

            // Arguments are positional and must follow the view model constructor's order. Each
            // optional card benefit is the first benefit with that SkuId, with 0 when it is
            // absent; for example, a card without a TrsPoints benefit gives 0 TRS points.
            return new PersonalOfferViewModel(
                offerModel.OfferId,
                offerModel.MaxPurchaseCount,
                offerModel.CurrentPurchaseCount,
                templateModel.FirstPaymentOption.PageAttributeId,
                templateModel.FirstPaymentOption.MobileProductName,
                templateModel.FirstPaymentPageId,
                templateModel.FirstPaymentOption.OptionId,
                templateModel.FirstPaymentOption.CurrencyId,
                templateModel.FirstPaymentCard.Benefits.Any(b => b.SkuId == SkuId.CocktailBonus),
                coinsBenefit?.Amount ?? 0L,
                templateModel.FirstPaymentOption.Cost,
                templateModel.FirstPaymentOption.OptionalPrices,
                templateModel.DynamicUi.AssetId,
                templateModel.FirstPaymentCard.Benefits.FirstOrDefault(x => x.SkuId == SkuId.TrsPoints)?.GetBenefitData<PaymentPageTemplateBenefitDataTrsPointsModel>().Amount ?? 0L,
                templateModel.FirstPaymentCard.Benefits.FirstOrDefault(x => x.SkuId == SkuId.SlotoClubPoints)?.GetBenefitData<PaymentPageTemplateBenefitDataSlotoClubModel>().Points ?? 0,
                templateModel.FirstPaymentCard.Benefits.FirstOrDefault(x => x.SkuId == SkuId.Hints)?.GetBenefitData<PaymentPageTemplateBenefitDataHintsModel>().HintsAmount ?? 0L,
                templateModel.FirstPaymentCard.Benefits.FirstOrDefault(x => x.SkuId == SkuId.ExtraPicks)?.GetBenefitData<PaymentPageTemplateBenefitDataExtraPicksModel>().PickAmount ?? 0L,
                templateModel.FirstPaymentCard.Benefits.Any(x => x.SkuId == SkuId.GiftCard),
                templateModel.FirstPaymentCard.Benefits,
                coinsBenefit,
                templateModel.FirstPaymentOption.GetMainBenefits<PaymentPageTemplateBenefitDataSecondCurrencyModel>().FirstOrDefault() ?? PaymentPageTemplateBenefitDataSecondCurrencyModel.Empty,
                templateModel.FirstPaymentOption.GetMainBenefits<PaymentPageTemplateBenefitDataJourneyModel>().FirstOrDefault() ?? PaymentPageTemplateBenefitDataJourneyModel.Empty,
                templateModel.FirstPaymentCard.Benefits.FirstOrDefault(x => x.SkuId == SkuId.SlotoBucks)?.GetBenefitData<PaymentPageTemplateBenefitDataSlotoBucksModel>().Amount ?? 0.0,
                templateModel.FirstPaymentCard);
        }

        /// <summary>
        /// The expiration is relative to the current UTC time. With timeToFinishInSec = 3600 at
        /// 12:00 UTC it becomes 13:00 UTC. Integer ids are cast to enums without a range check.
        /// </summary>
        public PersonalOfferModel BuildPersonalOfferModel(PersonalOffersDto dto)
        {
            if (!IsPersonalOffersDtoValid(dto))
                return PersonalOfferModel.Empty;

            DateTime expirationTime = DateTime.UtcNow + TimeSpan.FromSeconds(dto.timeToFinishInSec);
            return new PersonalOfferModel(
                dto.offerId,
                dto.paymentPageId,
                (PersonalOfferType) dto.offerTypeId,
                dto.takeOrLeave,
                expirationTime,
                dto.offerPriority,
                (TriggerType) dto.triggerId,
                dto.maxPurchaseCount,
                dto.currentPurchaseCount,
                dto.templateId);
        }

        /// <summary>
        /// Requires a non-empty offer id, and a positive page id and remaining time. A
        /// maxPurchaseCount of 0 or less skips the limit check. With max 3, a current count of 3 is
        /// rejected; with max 0, a current count of 5 passes.
        /// </summary>
        private static bool IsPersonalOffersDtoValid(PersonalOffersDto dto)
        {
            if (dto == null
                || string.IsNullOrEmpty(dto.offerId)
                || dto.paymentPageId <= 0
                || dto.timeToFinishInSec <= 0)
            {
                return false;
            }

            if (dto.maxPurchaseCount > 0 && dto.currentPurchaseCount >= dto.maxPurchaseCount)
                return false;

            return true;
        }
    }
}
