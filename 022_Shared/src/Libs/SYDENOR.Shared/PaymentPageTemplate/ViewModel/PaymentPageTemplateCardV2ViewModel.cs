/*
 * Wraps one payment page card model for the UI. The constructor builds view models for the card's
 * options and benefits once, and also builds a list of visible benefits that includes each
 * option's main benefits. Getters for purchase limits, discounts and promo codes work from these
 * arrays. Coupon animation events let the view start an animation and report when it has finished.
 */
using System;
using System.Linq;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;

namespace PaymentPageTemplate.ViewModel
{
    public class PaymentPageTemplateCardV2ViewModel
    {
        public readonly string AssetId;
        public readonly DateTime EndTime;
        public readonly int MaxPurchaseCount;
        public readonly int CurrentPurchaseCount;

        public readonly PaymentPageTemplateCardV2OptionViewModel[] Options;
        public readonly PaymentPageTemplateCardV2BenefitViewModel[] Benefits;
        /// <summary>
        /// Holds the card-level benefits first, followed by each option's main benefits in option
        /// order, keeping only those whose IsVisible is true.
        /// </summary>
        public readonly PaymentPageTemplateCardV2BenefitViewModel[] VisibleBenefits;

        private readonly PaymentPageTemplateCardModel _model;

        /// <summary>
        /// Both events start with an empty handler, so raising them with no subscriber does not
        /// throw.
        /// </summary>
        public event Action CouponAnimationStarted = () => {};
        public event Action CouponBadgeAnimationFinished = () => {};

        public PaymentPageTemplateCardModel CardModel { get { return _model; } }
        public PaymentPageTemplateCardType Type { get { return _model.Type; } }
        public bool HasMultipleVisibleBenefits { get { return VisibleBenefits.Length > 1; } }
        public bool HasVisibleBenefitsWithPromoCode { get { return GetVisibleBenefitsWithPromoCode().Length > 0; } }
        public bool IsBestValue { get { return _model.IsBestValue; } }
        public bool IsMostPopular { get { return _model.IsMostPopular; } }
        /// <summary>
        /// Compares by reference with the shared Empty model, so only the Empty sentinel is
        /// reported as invalid, not an equal copy of it.
        /// </summary>
        public bool IsValid { get { return !ReferenceEquals(_model, PaymentPageTemplateCardModel.Empty); } }
        public bool HasPurchaseLimit { get { return MaxPurchaseCount > 0; } }

        /// <summary>
        /// A shared placeholder built from the Empty card model with a minimum end time and no
        /// purchase limit; building it needs the Empty model to have non-null Options and Benefits.
        /// </summary>
        public static readonly PaymentPageTemplateCardV2ViewModel Empty = new PaymentPageTemplateCardV2ViewModel(PaymentPageTemplateCardModel.Empty, string.Empty, DateTime.MinValue);

        public PaymentPageTemplateCardV2ViewModel(PaymentPageTemplateCardModel model, string assetId, DateTime endTime, int maxPurchaseCount = 0, int currentPurchaseCount = 0)
        {
            _model = model;
            AssetId = assetId;
            EndTime = endTime;
            MaxPurchaseCount = maxPurchaseCount;
            CurrentPurchaseCount = currentPurchaseCount;

            Options = _model.Options
                    .Select(option => new PaymentPageTemplateCardV2OptionViewModel(option)).ToArray();
            
            Benefits = _model.Benefits
                    .Select(benefit => new PaymentPageTemplateCardV2BenefitViewModel(benefit)).ToArray();
            
            VisibleBenefits = Benefits.Concat(Options.SelectMany(option => option.MainBenefits))
                    .Where(benefit => benefit.IsVisible).ToArray();
        }

        public void StartCouponAnimation()
        {
            CouponAnimationStarted();
        }
        
        public void FinishCouponBadgeAnimation()
        {
            CouponBadgeAnimationFinished();
        }

        /// <summary>
        /// Builds new benefit view models on each call instead of reusing the ones in Benefits, so
        /// the results are not the same instances.
        /// </summary>
        public PaymentPageTemplateCardV2BenefitViewModel[] GetBenefitsByItemType(PaymentPageTemplateBenefitType itemType)
        {
            return _model.GetBenefitsByItemType(itemType)
                .Select(b => new PaymentPageTemplateCardV2BenefitViewModel(b))
                .ToArray();
        }

        public PaymentPageTemplateCardV2BenefitViewModel[] GetVisibleBenefitsWithDiscount()
        {
            // Benefits without amount data count as having no discount; the promo code getter
            // below follows the same rule.
            return VisibleBenefits.Where(benefit =>
                benefit.GetBenefitData<PaymentPageTemplateBenefitDataAmountBase>()?.HasDiscount ?? false)
                .ToArray();
        }
        
        public PaymentPageTemplateCardV2BenefitViewModel[] GetVisibleBenefitsWithPromoCode()
        {
            return VisibleBenefits.Where(benefit =>
                    benefit.GetBenefitData<PaymentPageTemplateBenefitDataAmountBase>()?.HasPromoCode ?? false)
                .ToArray();
        }
        
        /// <summary>
        /// Example: a max of 5 and a current count of 3 gives 2; a current count of 7 is clamped to
        /// 0. A max of 0 also gives 0, so check HasPurchaseLimit to tell "no limit" apart from
        /// "used up".
        /// </summary>
        public int GetRemainingPurchaseCount()
        {
            if (!HasPurchaseLimit)
                return 0;
            var remainingPurchaseCount = MaxPurchaseCount - CurrentPurchaseCount;
            return remainingPurchaseCount >= 0 ? remainingPurchaseCount : 0;
        }
    }
}
