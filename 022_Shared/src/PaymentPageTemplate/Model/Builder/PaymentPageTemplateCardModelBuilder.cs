/*
 * Turns one payment-page card DTO into a card model, or returns PaymentPageTemplateCardModel.Empty
 * when the card or its built options fail validation. Build runs a fixed sequence. It validates
 * the DTO, recalculates status-point quantities through the TRS service for single cards, and
 * builds and validates the option models. It then expands SlotoCards package lists into separate
 * benefit items, and finally builds, sorts and trims the benefit models. The two DTO-rewriting
 * steps change the passed DTO in place, so the caller's object is altered by Build.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response;
using PaymentPageTemplate.Api.Response.SkuData;
using SYDENOR.Common.Model;
using BRITEVEX.Trs.API.Contracts.Service;
using XLog;

namespace PaymentPageTemplate.Model.Builder
{
    public class PaymentPageTemplateCardModelBuilder : IPaymentPageTemplateCardModelBuilder
    {        
        /// <summary>
        /// Sku ids compared with each benefit DTO's skuId: the two card ids select items whose
        /// package lists get split, and StatusPointsSkuId selects items whose quantity is
        /// recalculated.
        /// </summary>
        private const long SlotoCardsCoreSkuId = 43L;

        private const long SlotoCardsPremiumSkuId = 200110L;

        private const long StatusPointsSkuId = 10001L;

        private readonly IPaymentPageTemplateOptionModelBuilder _optionModelBuilder;

        private readonly IPaymentPageTemplateBenefitModelBuilder _benefitModelBuilder;

        private readonly ITrsService _trsService;

        public PaymentPageTemplateCardModelBuilder(
            IPaymentPageTemplateOptionModelBuilder optionModelBuilder,
            IPaymentPageTemplateBenefitModelBuilder benefitModelBuilder,
            ITrsService trsService)
        {
            _optionModelBuilder = optionModelBuilder;
            _benefitModelBuilder = benefitModelBuilder;
            _trsService = trsService;
        }

        public PaymentPageTemplateCardModel Build(PaymentPageTemplateCardDto cardDto)
        {
            if (!Validate(cardDto))
            {
                return PaymentPageTemplateCardModel.Empty;
            }

            // The indexer cannot throw here, because Validate already rejected a null type and any
            // key missing from CardTypeMap.
            var cardType = CardTypeMap[cardDto.type];
            
            // Only Single cards get the TRS adjustment, priced with the first option's cost; First
            // is safe because Validate rejected null or empty options.
            if (cardType == PaymentPageTemplateCardType.Single && cardDto.benefitBundleItems != null)
            {
                AdjustStatusPointsByTrs(cardDto.benefitBundleItems.ToArray(), cardDto.options.First().cost);
            }

            // Options that their builder maps to Empty are dropped, so this array may be shorter
            // than cardDto.options, or empty.
            var optionModels = cardDto
                .options
                .Select(optionDto => _optionModelBuilder.Build(optionDto))
                .Where(optionModel => optionModel != PaymentPageTemplateOptionModel.Empty)
                .ToArray();
            
            if (!ValidateOptionModels(optionModels, cardType))
            {
                return PaymentPageTemplateCardModel.Empty;
            }

            // Splitting runs only after the options pass validation and before benefit models are
            // built, so each package becomes its own benefit model.
            SplitSlotoCardsPackagesToBenefitItems(cardDto);

            // A null benefitBundleItems gives null benefitModels, which is passed to the card
            // model as is; otherwise Empty models are dropped and the rest are ordered by
            // PositionId.
            var benefitModels = cardDto
                .benefitBundleItems?
                .Select(benefitDto => _benefitModelBuilder.Build(benefitDto))
                .Where(benefitModel => benefitModel != PaymentPageTemplateBenefitModel.Empty)
                .OrderBy(benefitModel => benefitModel.PositionId)
                .ToArray();

            if (benefitModels != null)
            {
                benefitModels = AdjustBuyButtonBenefitsAmount(benefitModels);
            }

            return new PaymentPageTemplateCardModel(cardType,
                optionModels,
                benefitModels,
                cardDto.isBestValue, cardDto.isMostPopular);
        }

        /// <summary>
        /// For each SlotoCards item whose data lists packages, builds one benefit DTO per package
        /// with that package's counts, rareness and type, keeping the item's skuId and type.
        /// Positions run on from the item's own: an item at position 4 with three packages yields
        /// 4, 5 and 6.
        /// </summary>
        private void SplitSlotoCardsPackagesToBenefitItems(PaymentPageTemplateCardDto cardDto)
        {
            if (cardDto.benefitBundleItems == null)
            {
                return;
            }
            
            foreach (var benefitBundleItem in cardDto.benefitBundleItems)
            {
                if (benefitBundleItem.skuId == SlotoCardsCoreSkuId || benefitBundleItem.skuId == SlotoCardsPremiumSkuId)
                {
                    var cardsData = (PaymentPageTemplateBenefitSlotoCardsDataDto) benefitBundleItem.benefitData;
                    if (cardsData.cardsInfoByPackages != null)
                    {
                        List<PaymentPageTemplateBenefitDto> slotocardsPackages = new List<PaymentPageTemplateBenefitDto>();

                        int positionId = benefitBundleItem.positionId;
                        
                        foreach (CardsInfoByPackage cardsInfoByPackage in cardsData.cardsInfoByPackages)
                        {
                            PaymentPageTemplateBenefitSlotoCardsDataDto slotocardsPackage = new PaymentPageTemplateBenefitSlotoCardsDataDto();

                            slotocardsPackage.count = cardsInfoByPackage.count;
                            slotocardsPackage.totalCount = cardsInfoByPackage.totalCount;
                            slotocardsPackage.rareness = cardsInfoByPackage.rareness;
                            slotocardsPackage.packageType = cardsInfoByPackage.packageType;
                            
                            PaymentPageTemplateBenefitDto benefitDto = new PaymentPageTemplateBenefitDto();

                            benefitDto.skuId = benefitBundleItem.skuId;
                            benefitDto.positionId = positionId;
                            
                            benefitDto.type = benefitBundleItem.type;
                            benefitDto.benefitData = slotocardsPackage;
                            
                            positionId++;
                            
                            slotocardsPackages.Add(benefitDto);
                        }
                        
                        // This assigns a new list to cardDto.benefitBundleItems, but the foreach
                        // keeps enumerating the collection it started with, so the loop is not
                        // disturbed.
                        ReplaceCardsPackages(cardDto, slotocardsPackages.ToArray(), benefitBundleItem.skuId);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps items of other sku ids in order and appends the replacements, so every item with
        /// this skuId is removed; order is settled later by the PositionId sort in Build.
        /// </summary>
        private void ReplaceCardsPackages(PaymentPageTemplateCardDto cardDto, PaymentPageTemplateBenefitDto[] itemsToReplace, long skuId)
        {
            List<PaymentPageTemplateBenefitDto> allItems = new List<PaymentPageTemplateBenefitDto>();

            foreach (var skuDto in cardDto.benefitBundleItems)
            {
                if (skuDto.skuId != skuId)
                {
                    allItems.Add(skuDto);
                }
            }

            foreach (var item in itemsToReplace)
            {
                allItems.Add(item);
            }
            
            cardDto.benefitBundleItems = allItems.ToList();
        }

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(PaymentPageTemplateCardModelBuilder));

        /// <summary>
        /// Lookup is exact and case-sensitive under the default string comparer, so only these two
        /// strings are accepted as card types.
        /// </summary>
        private static readonly Dictionary<string, PaymentPageTemplateCardType> CardTypeMap = new Dictionary<string, PaymentPageTemplateCardType>
        {
            ["single"] = PaymentPageTemplateCardType.Single,
            ["multi_boosters"] = PaymentPageTemplateCardType.MultiBoosters,
        };

        /// <summary>
        /// Logs and returns false at the first failure, in this order: null card, null or empty
        /// options, null type, unknown type. The null type check must come before ContainsKey,
        /// which throws on a null key.
        /// </summary>
        private static bool Validate(PaymentPageTemplateCardDto cardDto)
        {
            if(cardDto == null)
            {
                Log.Error("Card dto is NULL");
                return false;
            }

            if(cardDto.options == null)
            {
                Log.Error($"options array in Card dto is NULL");
                return false;
            }

            if(cardDto.options.Length == 0)
            {
                Log.Error($"options array in Card dto is EMPTY");
                return false;
            }

            if(cardDto.type == null)
            {
                Log.Error($"Card dto is is not valid");
                return false;
            }
            if(!CardTypeMap.ContainsKey(cardDto.type))
            {
                var cardTypesString = string.Join("\n", CardTypeMap.Select(d => $"{d.Key,10} : {d.Value,-10}"));
                Log.Error($"{cardDto.type} is not supported in CardTypeMap dictionary: \\n " + cardTypesString);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rejects an empty option array, which happens when every option was built as Empty. For
        /// MultiBoosters cards it also rejects options that fail ValidateMultiBoostersOptions,
        /// logging the main benefit types it found.
        /// </summary>
        private static bool ValidateOptionModels(PaymentPageTemplateOptionModel[] optionModels, PaymentPageTemplateCardType cardType)
        {
            if(optionModels.Length == 0)
            {
                Log.Error($"Options models list after sort is empty.");
                return false;
            }

            if(cardType == PaymentPageTemplateCardType.MultiBoosters &&
                !ValidateMultiBoostersOptions(optionModels))
            {
                var mainTypes = string.Join(", ", optionModels.SelectMany(option => option.MainBenefits.Select(item => item.Type)));

                Log.Error($@"For MULTIBOOSTERS card type we have special rules:\n
                             1. All main benefits have to be BOOSTERS;\n
                             2. All main benefits have to have the SAME TYPE;\n
                             Wrong main benefit types bundle in card: {mainTypes}");
                return false;
            }

            return true;
        }

        private static bool ValidateMultiBoostersOptions(PaymentPageTemplateOptionModel[] options)
        {
            var mainType = SkuId.Unknown;
            return options.Any(option =>
                option.MainBenefits.All(item =>
                {
                    if (!item.IsBooster)
                    {
                        return false;
                    }

                    if (mainType == SkuId.Unknown)
                    {
                        mainType = item.SkuId;
                    }

                    return mainType == item.SkuId;
                }));
        }

        /// <summary>
        /// With more than one BuyButton benefit, keeps just one: a CocktailBonus if present, else a
        /// LuckySpin or LuckySpinLegacy. That one is appended after all non-BuyButton benefits,
        /// e.g. [Coins, LuckySpin button, CocktailBonus button] becomes [Coins, CocktailBonus
        /// button]. Otherwise the array is returned unchanged.
        /// </summary>
        private static PaymentPageTemplateBenefitModel[] AdjustBuyButtonBenefitsAmount(
            PaymentPageTemplateBenefitModel[] benefits)
        {
            var buyButtonBenefits = benefits.Where(b => b.Type == PaymentPageTemplateBenefitType.BuyButton).ToArray();

            if(buyButtonBenefits.Length > 1)
            {
                var amountBenefit = buyButtonBenefits.FirstOrDefault(b => b.SkuId == SkuId.CocktailBonus);
                if (amountBenefit == null)
                {
                    amountBenefit = buyButtonBenefits.FirstOrDefault(b => b.SkuId == SkuId.LuckySpin || b.SkuId == SkuId.LuckySpinLegacy);
                }

                if(amountBenefit != null)
                {
                    return benefits.Where(b => b.Type != PaymentPageTemplateBenefitType.BuyButton).Concat(new []{amountBenefit}).ToArray();
                }
            }

            return benefits;
        }

        /// <summary>
        /// Replaces each status-points item's quantity with the TRS result for this cost and the
        /// current quantity, truncated to int by the cast, changing the DTO data in place.
        /// </summary>
        private void AdjustStatusPointsByTrs(PaymentPageTemplateBenefitDto[] benefits, double cost)
        {
            foreach (var benefit in benefits)
            {
                if (benefit.skuId == StatusPointsSkuId)
                {
                    var benefitData = benefit.benefitData as PaymentPageTemplateBenefitTrsPointsDataDto;
                    benefitData.quantity = (int) _trsService.GetStatusPointsByPrice(cost, benefitData.quantity);
                }
            }
        }
    }
}
