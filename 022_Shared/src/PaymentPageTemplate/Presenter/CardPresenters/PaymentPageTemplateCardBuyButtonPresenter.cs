/*
 * Drives a payment card's buy buttons. SetData stores the card model and puts the shared card view
 * into one of three layouts: a single button (plain or with a benefit description), a single
 * button with a price discount, or a left and right pair of buttons for two-option cards. The
 * constructor subscribes to the view's three click events and OnViewDispose removes them. Each
 * click is mapped to an option index and forwarded, with the stored card, to the card view model's
 * BuyClicked.
 */
using BRITEVEX.Presenters.Presenter;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using PaymentPageTemplate.API;
using PaymentPageTemplate.API.Model.Benefits;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model;
using SYDENOR.Common.Utils;

namespace PaymentPageTemplate.Presenter.CardPresenters
{
    public class PaymentPageTemplateCardBuyButtonPresenter : PresenterBase<IPaymentPageTemplateCardView>, IPaymentPageTemplateCardPresenter
    {
        private readonly PaymentPageTemplateCardViewModel _cardViewModel;

        /// <summary>
        /// Static, so one formatter is shared by every instance and replaced each time the
        /// constructor runs. The static price helpers below therefore read null until at least one
        /// instance has been constructed.
        /// </summary>
        private static           ICurrencyFormatter                         _currencyFormatter;

        /// <summary>
        /// Set by SetData and read by the click handlers, which log an error instead of buying
        /// while it is still null.
        /// </summary>
        private PaymentPageTemplateCardModel _cardModel;

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(PaymentPageTemplateCardBuyButtonPresenter));

        public PaymentPageTemplateCardBuyButtonPresenter(PresenterParameters parameters, PaymentPageTemplateCardViewModel cardViewModel, ICurrencyFormatter currencyFormatter) : base(parameters)
        {
            _cardViewModel = cardViewModel;
            _currencyFormatter = currencyFormatter;
            View.BuyButtonClicked                                      += OnMainBuyClicked; 
            View.LeftBuyButtonClicked                                  += OnLeftBuyClicked;
            View.RightBuyButtonClicked                                 += OnRightBuyClicked;
        }

        protected override void OnViewDispose()
        {
            base.OnViewDispose();
            View.BuyButtonClicked                                      -= OnMainBuyClicked; 
            View.LeftBuyButtonClicked                                  -= OnLeftBuyClicked;
            View.RightBuyButtonClicked                                 -= OnRightBuyClicked;
        }
        
        /// <summary>
        /// Restores the regular button and regular price container so that a layout left from a
        /// previous card does not carry over.
        /// </summary>
        public void Reset()
        {
            View.Buy_BuyButtonRegular();
            View.PriceTxtContainer_RegularPrice();
        }
        public void SetData(PaymentPageTemplateCardModel card, bool needShowCouponAnimation, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder)
        {
            _cardModel = card;
            
            // Single cards read only Options[0]. Any other type takes the two-button path, which
            // reads both Options[0] and Options[1], so such cards need at least two options.
            if(card.Type == PaymentPageTemplateCardType.Single)
            {
                var option = card.Options[0];
                
                if (option.IsPriceDiscount)
                {
                    ConfigureSingleBuyButtonWithPriceDiscount(option);
                    
                    return;
                }
                
                ConfigureSingleBuyButton(option);
                
                return;
            }
            
            ConfigureDoubleBuyButton(card.Options[0], card.Options[1]);
        }
        
        private void ConfigureSingleBuyButton(PaymentPageTemplateOptionModel option)
        {
            View.PriceTxtContainer_RegularPrice();
            
            // Needs at least one main benefit. An empty description, which every benefit outside
            // the three booster SKUs gives, selects the plain button.
            var description = GetDescriptionByBenefit(option.MainBenefits[0]);
            
            if (string.IsNullOrEmpty(description))
            {
                View.Buy_BuyButtonRegular();
                View.SetRegularBuyButtonPriceText(GetPriceTextByOption(option));
                
                if (option.CanBePurchaseWithSlotoBucks)
                {
                    View.ShowSlotoBucksIndication();
                }

                return;
            }
            
            View.Buy_BuyButtonWithDescription();
            View.SetWithDescriptionBuyButtonPriceText(GetPriceTextByOption(option));
            View.SetBuyButtonDescriptionText(description);
        }

        private void ConfigureSingleBuyButtonWithPriceDiscount(PaymentPageTemplateOptionModel option)
        {
            View.PriceTxtContainer_DiscountPrice();
            View.SetRegularBuyButtonPriceText(GetPriceTextByOption(option));
            View.SetBuyButtonWithDescriptionOldPriceText(GetOldPriceTextByOption(option));

            // Without a discount on the button, the regular price and crossed old price set above
            // are the only changes. With it, the button switches to the percent layout: for
            // example, PercentageDiscount 25 shows "-25%", with the current price and the crossed
            // old price as its description.
            if (option.IsPriceDiscountOnButton)
            {
                View.Buy_BuyButtonWithDiscountPercent();
                View.SetPercentageDiscountText($"-{option.PercentageDiscount}%");
                View.SetDiscountedBuyButtonPriceText(GetPriceTextByOption(option));
                View.SetBuyButtonWithPriceDiscountDescriptionText(GetOldPriceTextByOption(option));
                
                // The else branch is needed because Reset does not clear the shift, so a card
                // without BuyButton-type benefits would otherwise keep the shift left by an
                // earlier card.
                if (_cardModel.GetBenefitsByItemType(PaymentPageTemplateBenefitType.BuyButton).Length != 0)
                {
                    View.ShiftDiscountForMGAP();
                }
                else
                {
                    View.ResetShiftDiscountForMGAP();
                }
            }
        }
        
        private void ConfigureDoubleBuyButton(PaymentPageTemplateOptionModel firstOption, PaymentPageTemplateOptionModel secondOption)
        { 
            View.Buy_BuyButtonTwoWithDescription();
            
            View.SetLeftBuyButtonPriceText(GetPriceTextByOption(firstOption));
            View.SetLeftBuyButtonDescriptionText(GetDescriptionByBenefit(firstOption.MainBenefits[0]));
            View.SetRightBuyButtonPriceText(GetPriceTextByOption(secondOption));
            View.SetRightBuyButtonDescriptionText(GetDescriptionByBenefit(secondOption.MainBenefits[0]));
        }
        
        /// <summary>
        /// The main button and the left button both buy the first option; only the right button
        /// buys the second.
        /// </summary>
        private void OnMainBuyClicked()
        {
            OnBuyClicked(0);
        }

        private void OnLeftBuyClicked()
        {
            OnBuyClicked(0);
        }

        private void OnRightBuyClicked()
        {
            OnBuyClicked(1);
        }

        private void OnBuyClicked(int optionIndex)
        {
            // Guards against clicks that arrive before SetData, or on a button whose option the
            // card lacks, such as a right click on a card with one option.
            if (_cardModel == null || optionIndex < 0 || optionIndex >= _cardModel.Options.Length)
            {
                Log.Error("Buy button clicked, but no available option for this button");
                return;
            }

            _cardViewModel.BuyClicked(_cardModel, _cardModel.Options[optionIndex]);
        }

        private static string GetDescriptionByBenefit(PaymentPageTemplateBenefitModel benefitModel)
        {
            switch (benefitModel.SkuId)
            {
                case SkuId.XpHourBoost:
                case SkuId.XpDayBoost:
                case SkuId.StarDice:
                    // Integer division of the booster duration by 86400. A duration of 172800
                    // gives "2". Anything below 86400, including a missing booster data model read
                    // as 0, gives "0", which is not empty and so still selects the description
                    // layout.
                    return (GetBoosterDuration(benefitModel) / 86400).ToString();
            }
            
            return string.Empty;
        }
        
        private static int GetBoosterDuration(PaymentPageTemplateBenefitModel item)
        {
            return (int)(item.GetBenefitData<PaymentPageTemplateBenefitDataBoosterModelBase>()?.Duration ?? 0);
        }
        
        public static string GetPriceTextByOption(PaymentPageTemplateOptionModel optionModel)
        {
            return _currencyFormatter.FormatCostWithSign(optionModel);
        }
        
        private static string GetOldPriceTextByOption(PaymentPageTemplateOptionModel optionModel)
        {
            return _currencyFormatter.FormatOldCostWithSign(optionModel).ToCrossedLine();
        }
    }
}
