/*
 * Describes one payment card: its type, purchase options, extra benefits and value flags. It
 * collects benefits of a given type and folds the options' main benefits into the Main type.
 */
using System.Linq;
using PaymentPageTemplate.API.Model.Benefits;

namespace PaymentPageTemplate.API.Model
{
    public class PaymentPageTemplateCardModel
    {
        #region Fields
        public readonly PaymentPageTemplateCardType Type;
        public readonly PaymentPageTemplateOptionModel[] Options;
        public readonly PaymentPageTemplateBenefitModel[] Benefits;
        public readonly bool IsBestValue;
        public readonly bool IsMostPopular;

        #endregion

        #region Constructors

        private PaymentPageTemplateCardModel()
        {
            Type = PaymentPageTemplateCardType.Undefined;
            Options = Core.Utils.Array<PaymentPageTemplateOptionModel>.Empty;
            Benefits = Core.Utils.Array<PaymentPageTemplateBenefitModel>.Empty;
        }
        public PaymentPageTemplateCardModel(
            PaymentPageTemplateCardType type,
            PaymentPageTemplateOptionModel[] options,
            PaymentPageTemplateBenefitModel[] benefits,
            bool isBestValue,
            bool isMostPopular)
        {
            Type = type;
            // Null arrays become empty ones, so Options and Benefits can be enumerated without
            // null checks.
            Options = options ?? Core.Utils.Array<PaymentPageTemplateOptionModel>.Empty;
            Benefits = benefits ?? Core.Utils.Array<PaymentPageTemplateBenefitModel>.Empty;
            IsBestValue = isBestValue;
            IsMostPopular = isMostPopular;
        }

        #endregion

        public PaymentPageTemplateBenefitModel[] GetBenefitsByItemType(PaymentPageTemplateBenefitType itemType)
        {
            var itemBenefits = Benefits.Where(item => item.Type == itemType);

            // For Main, the card's own Main benefits come first, then each option's MainBenefits
            // in option order. For example, one Main card benefit plus two options with two main
            // benefits each give five entries.
            if (itemType == PaymentPageTemplateBenefitType.Main)
            {
                return itemBenefits.Concat(Options.SelectMany(option => option.MainBenefits)).ToArray();
            }

            // Every type other than Main comes only from the card's own Benefits.
            return itemBenefits.ToArray();
        }

        #region Singleton.

        /// <summary>
        /// Shared Undefined card with no options or benefits, returned as the not-found result by
        /// the lookups in the other models.
        /// </summary>
        public static readonly PaymentPageTemplateCardModel Empty = new PaymentPageTemplateCardModel();

        #endregion
    }
}
