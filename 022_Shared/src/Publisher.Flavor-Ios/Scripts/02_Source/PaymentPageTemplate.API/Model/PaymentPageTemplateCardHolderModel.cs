/*
 * Groups the cards shown at one position on the payment page and finds the card that offers a
 * given option id, returning the shared Empty card instead of null.
 */
using System.Linq;

namespace PaymentPageTemplate.API.Model
{
    public class PaymentPageTemplateCardHolderModel
    {
        #region Fields

        public readonly PaymentPageTemplateCardHolderType Type;
        public readonly int PositionId;
        public readonly PaymentPageTemplateCardModel[] Cards;

        #endregion

        #region Constructors

        private PaymentPageTemplateCardHolderModel()
        {
            Type = PaymentPageTemplateCardHolderType.Undefined;
            Cards = Core.Utils.Array<PaymentPageTemplateCardModel>.Empty;
        }

        public PaymentPageTemplateCardHolderModel(
            PaymentPageTemplateCardHolderType type,
            int positionId,
            PaymentPageTemplateCardModel[] cards)
        {
            Type = type;
            PositionId = positionId;
            Cards = cards;
        }

        #endregion

        /// <summary>
        /// Scans cards in array order and returns the first whose options include optionId. When
        /// none match, or Cards is empty, it returns PaymentPageTemplateCardModel.Empty, so callers
        /// need no null check.
        /// </summary>
        public PaymentPageTemplateCardModel GetCardByOptionId(int optionId)
        {
            return Cards
                .FirstOrDefault(card => card.Options.Any(option => option.OptionId == optionId))
                ?? PaymentPageTemplateCardModel.Empty;
        }

        #region Singleton.

        /// <summary>
        /// Shared instance with Undefined type, position 0 and no cards.
        /// </summary>
        public static readonly PaymentPageTemplateCardHolderModel Empty = new PaymentPageTemplateCardHolderModel();

        #endregion
    }
}
