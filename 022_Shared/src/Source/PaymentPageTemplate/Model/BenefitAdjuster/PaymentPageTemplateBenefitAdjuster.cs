/*
 * Rebalances benefits between the Key and Additional types in place, so the number of key benefits
 * fits the bounds of an option object. The option is chosen by adjuster type through the
 * activator's factory. Benefit objects are mutated directly, so every holder of the model or array
 * sees the change.
 */
using Core;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.Model.BenefitAdjuster.Option.Contract;
using PaymentPageTemplate.Registration;
using SYDENOR.Common.Utils;
using System.Linq;

namespace PaymentPageTemplate.Model.BenefitAdjuster
{
    public class PaymentPageTemplateBenefitAdjuster
    {
        private readonly System.Func<PaymentPageTemplateBenefitAdjusterType, IPaymentPageTemplateBenefitAdjusterOption> _optionFactory;

        public PaymentPageTemplateBenefitAdjuster(PaymentPageTemplateBenefitAdjusterOptionActivator optionFactory)
        {
            _optionFactory = optionFactory.Activator;
        }

        public void AdjustKeyBenefitsAmountInModel(PaymentPageTemplateBenefitAdjusterType type, PaymentPageTemplateModel model)
        {
            // The option is resolved once and applied to every card in every holder.
            IPaymentPageTemplateBenefitAdjusterOption option = _optionFactory(type);
            model.CardHolders.Each(cardHolder =>
            {
                cardHolder.Cards.Each(card =>
                {
                    AdjustKeyBenefitsAmountInternal(option, card.Benefits);
                });
            });
        }

        public void AdjustKeyBenefitsAmount(PaymentPageTemplateBenefitAdjusterType type, PaymentPageTemplateBenefitModel[] benefitsModels)
        {
            AdjustKeyBenefitsAmountInternal(_optionFactory(type), benefitsModels);
        }

        /// <summary>
        /// Three cases run in order, and at most one of them changes anything. Benefit types other
        /// than Key and Additional are never touched.
        /// </summary>
        private static void AdjustKeyBenefitsAmountInternal(IPaymentPageTemplateBenefitAdjusterOption option, PaymentPageTemplateBenefitModel[] benefitsModels)
        {
            // With fewer benefits in total than the minimum, every Additional benefit is promoted.
            // For example, with a minimum of 2 and one Additional benefit, that benefit becomes
            // Key.
            if (benefitsModels.Length < option.MinKeyBenefits)
            {
                benefitsModels.Where(benefit => benefit.Type == PaymentPageTemplateBenefitType.Additional).Each(benefit =>
                {
                    benefit.Type = PaymentPageTemplateBenefitType.Key;
                });
                return;
            }

            PaymentPageTemplateBenefitModel[] keyBenefits = benefitsModels.Where(benefit => benefit.Type == PaymentPageTemplateBenefitType.Key).ToArray();
            // Promotes only as many Additional benefits as are missing, in array order. For
            // example, with a minimum of 2 and [Key, Add, Add], only the first Add becomes Key. If
            // too few Additional benefits exist, the count simply stays short.
            if (keyBenefits.Length < option.MinKeyBenefits)
            {
                int missedCount = option.MinKeyBenefits - keyBenefits.Length;
                benefitsModels.Where(benefit => benefit.Type == PaymentPageTemplateBenefitType.Additional).Take(missedCount).Each(benefit =>
                {
                    benefit.Type = PaymentPageTemplateBenefitType.Key;
                });
                return;
            }
            // Extra key benefits are demoted from the end. For example, with a maximum of 2 and
            // keys [K1, K2, K3], K3 becomes Additional and the first two stay Key.
            if (keyBenefits.Length > option.MaxKeyBenefits)
            {
                keyBenefits.Skip(option.MaxKeyBenefits).Each(benefit =>
                {
                    benefit.Type = PaymentPageTemplateBenefitType.Additional;
                });
            }
        }
    }
}
