/*
 * Root model of a payment page: card holders, dynamic UI and a comfort zone position, with
 * shortcuts that reach the first option through the first holder and its first card.
 */
using System.Linq;

namespace PaymentPageTemplate.API.Model
{
    public class PaymentPageTemplateModel
    {
        #region Fields

        public readonly PaymentPageTemplateDynamicUiModel DynamicUi;
        public readonly PaymentPageTemplateCardHolderModel[] CardHolders;
        public readonly int ComfortZonePosition;
        #endregion

        #region Constructors

        private PaymentPageTemplateModel()
        {
            CardHolders = Core.Utils.Array<PaymentPageTemplateCardHolderModel>.Empty;
            
            DynamicUi = PaymentPageTemplateDynamicUiModel.Empty;
        }

        public PaymentPageTemplateModel(PaymentPageTemplateCardHolderModel[] cardHolders, 
            PaymentPageTemplateDynamicUiModel dynamicUiModel, int comfortZonePosition)
        {
            CardHolders = cardHolders;
            DynamicUi = dynamicUiModel;
            ComfortZonePosition = comfortZonePosition;
        }

        #endregion

        /// <summary>
        /// Reads through FirstPaymentOption, so it is 0 when the page has no options, because the
        /// Empty option leaves PaymentPageId unset.
        /// </summary>
        public int FirstPaymentPageId => FirstPaymentOption.PaymentPageId;
        /// <summary>
        /// Falls back to the Empty card when there are no holders or the first holder has no cards.
        /// The ?. covers the null that the first FirstOrDefault returns on an empty CardHolders.
        /// </summary>
        public PaymentPageTemplateCardModel FirstPaymentCard => CardHolders.FirstOrDefault()?.Cards.FirstOrDefault()
                                                                ?? PaymentPageTemplateCardModel.Empty;

        public PaymentPageTemplateOptionModel FirstPaymentOption =>
            FirstPaymentCard.Options.FirstOrDefault()
            ?? PaymentPageTemplateOptionModel.Empty;
        #region Singleton.

        public static readonly PaymentPageTemplateModel Empty = new PaymentPageTemplateModel();

        #endregion
    }
}
