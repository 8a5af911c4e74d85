/*
 * Builds one card's set of seven presenters on a single card view and view model, and hands card
 * data to all of them as a unit. The view model's buy, benefit-scrolling and benefit-opened events
 * are re-raised as this group's own events, so owners subscribe here rather than to the view
 * model. Dispose detaches these relays.
 */
using System;
using Evtero.Scene.V3;
using BRITEVEX.Presenters.Presenter;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.View;
using PaymentPageTemplate.ViewModel;
using PaymentPageTemplate.Presenter.CardPresenters;

namespace PaymentPageTemplate.Presenter
{
    public class PaymentPageTemplateCardPresentersGroup
        : IPaymentPageTemplateCardPresentersGroup, IDisposable
    {
        private readonly ContainerNode                        _view;
        private readonly PaymentPageTemplateCardViewModel     _viewModel;
        private readonly IPresenterFactory                    _presenterFactory;
        private          IPaymentPageTemplateCardPresenter[]  _presenters;

        /// <summary>
        /// Delegate whose parameters mirror the first two constructor parameters, the view and the
        /// kind.
        /// </summary>
        public delegate IPaymentPageTemplateCardPresentersGroup Factory(PaymentPageTemplateCardView view, PaymentPageFaceliftKind kind);

        /// <summary>
        /// Each event starts with an empty handler, so the relays below can invoke it without a
        /// null check when nobody has subscribed.
        /// </summary>
        public          event Action<PaymentPageTemplateCardModel, PaymentPageTemplateOptionModel> BuyClicked     = (a, b) => { };
        public          event Action                                                               BenefitsScrolling =  () => { };
        public          event Action<PaymentPageTemplateCardModel>                                 BenefitsOpened    =  a => { };

        public PaymentPageTemplateCardPresentersGroup(PaymentPageTemplateCardView view, 
                                                      PaymentPageFaceliftKind kind,
                                                      IPresenterFactory presenterFactory,
                                                      PaymentPageTemplateCardViewModel viewModel)
        {
            _view = view;

            _presenterFactory = presenterFactory;
            
            _viewModel = viewModel;
            _viewModel.BuyClicked        += OnInternalBuyClicked;
            _viewModel.BenefitsScrolling += OnInternalBenefitsScrolling;
            _viewModel.BenefitsOpened    += OnInternalBenefitsOpened;
            // The kind is stored on the shared view model before the presenters are created, so it
            // is already set by the time they receive the view model.
            _viewModel.PaymentPageFaceliftKind = kind;
            
            InitializePresenters(view);
        }

        private void InitializePresenters(PaymentPageTemplateCardView view)
        {
            // All presenters get the same view and view model; the array order fixes the order in
            // which Reset and SetData reach them.
            _presenters = new IPaymentPageTemplateCardPresenter[]
                          {
                              _presenterFactory.CreateWithParam<PaymentPageTemplateCardLegacyPresenter, IPaymentPageTemplateCardView, PaymentPageTemplateCardViewModel>(view, _viewModel),
                              _presenterFactory.CreateWithParam<PaymentPageTemplateCardBuyButtonPresenter, IPaymentPageTemplateCardView, PaymentPageTemplateCardViewModel>(view, _viewModel),
                              _presenterFactory.CreateWithParam<PaymentPageTemplateMostPopularPresenter, IPaymentPageTemplateCardView, PaymentPageTemplateCardViewModel>(view, _viewModel),
                              _presenterFactory.CreateWithParam<PaymentPageTemplateCardBestValuePresenter, IPaymentPageTemplateCardView, PaymentPageTemplateCardViewModel>(view, _viewModel),
                              _presenterFactory.CreateWithParam<PaymentPageTemplateCardMainIconPresenter, IPaymentPageTemplateCardView, PaymentPageTemplateCardViewModel>(view, _viewModel),
                              _presenterFactory.CreateWithParam<PaymentPageTemplateCardDynamicIconPresenter, IPaymentPageTemplateCardView, PaymentPageTemplateCardViewModel>(view, _viewModel),
                              _presenterFactory.CreateWithParam<PaymentPageTemplateCardPriceDiscountBadgePresenter, IPaymentPageTemplateCardView, PaymentPageTemplateCardViewModel>(view, _viewModel)
                          };
        }

        public void SetData(PaymentPageTemplateCardModel card, int tag, bool needShowCouponAnimation, IPaymentPageFaceliftActiveBoostersHolder activeBoostersHolder)
        {
            // A separate reset pass comes first: if both steps were merged into one loop, a later
            // presenter's Reset could undo what an earlier presenter's SetData had just set on the
            // shared view.
            foreach (var iPaymentPageTemplateCardPresenter in _presenters)
            {
                iPaymentPageTemplateCardPresenter.Reset();
            }
            
            foreach (var presenter in _presenters)
            {
                presenter.SetData(card, needShowCouponAnimation, activeBoostersHolder);
            }
        }
        
        public Evtero.Scene.V3.ContainerNode ViewContainer => _view;

        /// <summary>
        /// Removes the three view model subscriptions made in the constructor.
        /// </summary>
        public void Dispose()
        {
            _viewModel.BuyClicked        -= OnInternalBuyClicked;
            _viewModel.BenefitsScrolling -= OnInternalBenefitsScrolling;
            _viewModel.BenefitsOpened    -= OnInternalBenefitsOpened;
        }

        /// <summary>
        /// Forwards straight to the view model; the group keeps no animation state of its own.
        /// </summary>
        public void StartPromoCodeAnimation()
        {
            _viewModel.StartPromocodeAnimation();
        }

        private void OnInternalBuyClicked(PaymentPageTemplateCardModel cardModel, PaymentPageTemplateOptionModel optionModel)
        {
            BuyClicked(cardModel, optionModel);
        }
        
        private void OnInternalBenefitsScrolling()
        {
            BenefitsScrolling();
        }
        
        private void OnInternalBenefitsOpened(PaymentPageTemplateCardModel cardModel)
        {
            BenefitsOpened(cardModel);
        }
    }
}
