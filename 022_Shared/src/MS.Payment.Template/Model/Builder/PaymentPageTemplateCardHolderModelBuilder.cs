/*
 * Builds a card holder model from its DTO. It validates the holder, builds each card through the
 * injected card builder, and drops every card that comes back as the empty card model. A holder
 * left with no cards is rejected. Every failure is logged and returns the shared empty holder
 * model instead of an exception, so callers compare the result against Empty. Only the "single"
 * holder type is mapped.
 */
using System.Collections.Generic;
using System.Linq;
using PaymentPageTemplate.Api.Response;
using PaymentPageTemplate.API.Model;
using XLog;

namespace PaymentPageTemplate.Model.Builder
{
    public class PaymentPageTemplateCardHolderModelBuilder : IPaymentPageTemplateCardHolderModelBuilder
    {
        private static readonly Logger Log =
            LogManager.Default.GetLogger(nameof(PaymentPageTemplateCardHolderModelBuilder));

        /// <summary>
        /// Any type string other than "single" fails validation, which makes the whole holder
        /// empty.
        /// </summary>
        private static readonly Dictionary<string, PaymentPageTemplateCardHolderType> CardHolderTypeMap =
            new Dictionary<string, PaymentPageTemplateCardHolderType>
            {
                {"single", PaymentPageTemplateCardHolderType.Single},
            };

        private readonly IPaymentPageTemplateCardModelBuilder _cardModelBuilder;

        public PaymentPageTemplateCardHolderModelBuilder(IPaymentPageTemplateCardModelBuilder cardModelBuilder)
        {
            _cardModelBuilder = cardModelBuilder;
        }

        public PaymentPageTemplateCardHolderModel Build(PaymentPageTemplateCardHolderDto cardHolderDto)
        {
            if (!Validate(cardHolderDto))
            {
                return PaymentPageTemplateCardHolderModel.Empty;
            }

            var type = CardHolderTypeMap[cardHolderDto.type];
            // Rejected cards come back as the card builder's Empty instance and are filtered out,
            // so one bad card does not sink the holder; for example, three cards with one invalid
            // yield a holder of two.
            var cardModels = cardHolderDto.cards
                                          .Select(cardDto => _cardModelBuilder.Build(cardDto))
                                          .Where(cardModel => cardModel != PaymentPageTemplateCardModel.Empty)
                                          .ToArray();
            // A DTO that passed the non-empty check can still end with no models when every card
            // fails, and this second check catches that case.
            if (!ValidateCardsModelsArray(cardModels))
            {
                return PaymentPageTemplateCardHolderModel.Empty;
            }

            return new PaymentPageTemplateCardHolderModel(type, cardHolderDto.positionId, cardModels);
        }

        /// <summary>
        /// Checks run in order and return at the first failure, so only one problem is logged per
        /// DTO; for example, a null cards array is reported before any position or type issue.
        /// </summary>
        private static bool Validate(PaymentPageTemplateCardHolderDto cardHolderDto)
        {
            if (cardHolderDto == null)
            {
                Log.Error("Card holder dto is NULL");
                return false;
            }

            if (cardHolderDto.cards == null)
            {
                Log.Error("Cards array in card holder dto is NULL");
                return false;
            }

            // An empty cards array is rejected before building, instead of producing a holder
            // without cards.
            if (cardHolderDto.cards.Length == 0)
            {
                Log.Error("Cards array in card holder dto is EMPTY");
                return false;
            }

            if (cardHolderDto.positionId < 0)
            {
                Log.Error("Position ID in card holder dto has NEGATIVE value.");
                return false;
            }

            if (!CardHolderTypeMap.ContainsKey(cardHolderDto.type))
            {
                Log.Error($"The card holder type {cardHolderDto.type} in card holder dto is not supported.\\n\r\n" +
                          $"                             Supported types: {string.Join(", ", CardHolderTypeMap.Keys)}");
                return false;
            }

            return true;
        }

        private static bool ValidateCardsModelsArray(PaymentPageTemplateCardModel[] cardsModels)
        {
            if (cardsModels.Length == 0)
            {
                Log.Error("Cards models array after sort is EMPTY.");
                return false;
            }

            return true;
        }
    }
}
