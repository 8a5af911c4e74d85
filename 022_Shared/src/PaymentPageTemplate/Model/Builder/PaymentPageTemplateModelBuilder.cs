/*
 * Builds the whole payment page model from the get-page response, or returns
 * PaymentPageTemplateModel.Empty if validation fails. Each card holder is built through the
 * injected builder, Empty holders are dropped and the rest are ordered by PositionId. The UI
 * content and the comfort zone position are passed along with them. Once the model exists, Coins
 * and then Gems packages are ranked by size across all single cards, and each rank is written into
 * that benefit's data in place.
 */
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Api.Response;
using SYDENOR.Common.Model;
using XLog;

namespace PaymentPageTemplate.Model.Builder
{
    public class PaymentPageTemplateModelBuilder : IPaymentPageTemplateModelBuilder
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(PaymentPageTemplateModelBuilder));
        private readonly IPaymentPageTemplateCardHolderModelBuilder _cardHolderModelBuilder;

        public PaymentPageTemplateModelBuilder(IPaymentPageTemplateCardHolderModelBuilder cardHolderModelBuilder)
        {
            _cardHolderModelBuilder = cardHolderModelBuilder;
        }

        public PaymentPageTemplateModel Build(PaymentPageTemplateGetPageResponseDto dto)
        {
            if(!Validate(dto))
            {
                return PaymentPageTemplateModel.Empty;
            }

            var model = new PaymentPageTemplateModel
            (
            cardHolders: dto.cardsHolders
                    .Select(pageItem => _cardHolderModelBuilder.Build(pageItem))
                    .Where(pageModel => pageModel != PaymentPageTemplateCardHolderModel.Empty)
                    .OrderBy(pageModel => pageModel.PositionId)
                    .ToArray(),
        
            dynamicUiModel: ParseUiDynamicModel(dto.uiContent),
            
            comfortZonePosition: dto.comfortZonePositionId
            );

            DefineSkuPackagesSizeIndex(model, SkuId.Coins,
                benefit => benefit.GetBenefitData<PaymentPageTemplateBenefitDataCoinsModel>().Amount,
                (benefit, i) => benefit.GetBenefitData<PaymentPageTemplateBenefitDataCoinsModel>().PackageSizeIndex = i);

            DefineSkuPackagesSizeIndex(model, SkuId.Gems,
                benefit => benefit.GetBenefitData<PaymentPageTemplateBenefitDataSecondCurrencyModel>().Amount,
                (benefit, i) => benefit.GetBenefitData<PaymentPageTemplateBenefitDataSecondCurrencyModel>().PackageSizeIndex = i);

           return model;
        }

        /// <summary>
        /// A missing uiContent yields the Empty UI model rather than null.
        /// </summary>
        private static PaymentPageTemplateDynamicUiModel ParseUiDynamicModel(PaymentPageTemplateUiContentDto dto)
        {
            return dto != null
                ? new PaymentPageTemplateDynamicUiModel(dto.assetId)
                : PaymentPageTemplateDynamicUiModel.Empty;
        }

        /// <summary>
        /// Only the first card holder and its first card are inspected here. Other holders, cards
        /// and options are left to the nested builders, whose Empty results are filtered out in
        /// Build.
        /// </summary>
        private static bool Validate(PaymentPageTemplateGetPageResponseDto dto)
        {
            if (dto == null)
            {
                Log.Error("Payment Page dto is NULL.");
                return false;
            }

            var cardsHolderDtoArray = dto.cardsHolders;
            if (cardsHolderDtoArray == null)
            {
                Log.Error("CardsHolders list in Payment Page dto is NULL.");
                return false;
            }

            if (cardsHolderDtoArray.Length == 0)
            {
                Log.Error("CardsHolders list in Payment Page dto is EMPTY.");
                return false;
            }

            var firstCardHolderDto = cardsHolderDtoArray[0];
            var cardDtoArray = firstCardHolderDto.cards;
            if (cardDtoArray == null)
            {
                Log.Error("Cards list in Payment Page dto is NULL");
                return false;
            }
            if (cardDtoArray.Length == 0)
            {
                Log.Error("Cards list in Payment Page dto is EMPTY");
                return false;
            }

            var firstCardDto = cardDtoArray[0];
            var optionModelDtoArray = firstCardDto.options;
            if (optionModelDtoArray == null)
            {
                Log.Error("Options list in Payment Page dto is NULL");
                return false;
            }
            if (optionModelDtoArray.Length == 0)
            {
                Log.Error("Options list in Payment Page dto is EMPTY");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gathers the main benefits with the given sku from the options of Single cards in every
        /// holder. They are sorted ascending by amount, and the stable OrderBy keeps page order for
        /// equal amounts. Each benefit's rank is then written back through packageSetter.
        /// </summary>
        private void DefineSkuPackagesSizeIndex(PaymentPageTemplateModel model, SkuId skuId, 
            System.Func<PaymentPageTemplateBenefitModel, long> amountProvider, 
            System.Action<PaymentPageTemplateBenefitModel, int> packageSetter)
        {
            var benefits = model.CardHolders
                .SelectMany(holder => holder.Cards)
                .Where(card => card.Type == PaymentPageTemplateCardType.Single)
                .SelectMany(card => card.Options)
                .SelectMany(option => option.MainBenefits)
                .Where(benefit => benefit.SkuId == skuId)
                .OrderBy(amountProvider).ToArray();

            // Five or fewer packages are numbered from 1 and more are numbered from 0. For
            // example, amounts 300, 100 and 200 get 100→1, 200→2 and 300→3, while six packages get
            // 0 through 5.
            bool isFirstIndexMinor = benefits.Length <= 5;

            for (int i = 0; i < benefits.Length; i++)
            {
                int roundPackageCounter = isFirstIndexMinor ? i + 1 : i;
                
                packageSetter(benefits[i], roundPackageCounter);
            }
        }
    }
}
