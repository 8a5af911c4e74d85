/*
 * Loads the "extend_gift_cards" remote assets behind an overlay, then builds an
 * ExtendGiftCardsResultPopup showing how many extra gift cards the stored payment option grants.
 * OnStart creates and wires the view, and OnStop closes, unhooks and disposes it. Failing to load
 * the assets, or being stopped right after loading, completes the controller as failed. Clicking
 * the popup and closing it both complete it as a success.
 */
using System.Linq;
using Core;
using SYDENOR.Common.UI;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Controller;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Storage;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.PurchaseGifts.Arena.Controller.SplitPurchase.Data;
using BRITEVEX.RemoteResourcesExtensions.Assets;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.GiftCardsOffer.Controller
{
    public class ExtendGiftCardsResultController : ControllerWithResultBase<ExtendGiftCardsResult>
    {
        private readonly IUIFactory _uiFactory;
        private readonly IRemoteAssetsHandler _remoteAssetsHandler;
        private readonly IOverlayFactory _overlayFactory;

        /// <summary>
        /// Read in OnStart for its Model, the payment option whose benefits supply the card delta.
        /// </summary>
        private IExtendGiftCardsStorage _extendGiftCardsStorage;
        
        /// <summary>
        /// Set in OnStart once the popup is built, and null if the controller stops first, so
        /// OnStop skips it.
        /// </summary>
        private ExtendGiftCardsResultPopup _cardResultView;

        public ExtendGiftCardsResultController(
            IUIFactory uiFactory, 
            IRemoteAssetsHandler remoteAssetsHandler, 
            IOverlayFactory overlayFactory,
            IExtendGiftCardsStorage extendGiftCardsStorage)
        {
            _uiFactory = uiFactory;
            _remoteAssetsHandler = remoteAssetsHandler;
            _overlayFactory = overlayFactory;
            _extendGiftCardsStorage = extendGiftCardsStorage;
        }

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // The overlay covers asset loading and popup creation, and leaving this block removes
            // it before the popup is shown.
            using (_overlayFactory.Show(ViewContext))
            {
                if (!await _remoteAssetsHandler.RequestAndWait("extend_gift_cards", StopToken))
                {
                    Complete(ExtendGiftCardsResult.Failed);
                    return;
                }

                // The await can finish after the controller was stopped, so liveness is checked
                // before building the view.
                if (!IsControllerAlive)
                {
                    Complete(ExtendGiftCardsResult.Failed);
                    return;
                }

                if (!IsControllerAlive) return;

                _cardResultView = await _uiFactory.CreateAndInitializeAsync<ExtendGiftCardsResultPopup>();
                // OnStop may already have run while the field was still null, so a view created
                // after stopping is disposed here and never shown.
                if (!IsControllerAlive)
                {
                    _cardResultView.Dispose();
                    _cardResultView = null;
                    return;
                }
                _cardResultView.SetDeltaCardsAmount(GetAdditionalCardsAmount(_extendGiftCardsStorage.Model));
                // Both handlers are detached again in OnStop.
                _cardResultView.OnClick += OnSubmitClicked;
                _cardResultView.Closed += OnSubmitClosed;
            }

            await this.ShowPopup(_cardResultView);
        }

        private static int GetAdditionalCardsAmount(PaymentPageTemplate.API.Model.PaymentPageTemplateOptionModel optionModel)
        {
            // Takes the first main benefit whose SkuId casts to 206; if there is none, or it
            // yields no additional-card data, the amount is 0, otherwise its Delta, e.g. 5 shows
            // 5.
            var additionalCardsBenefit = optionModel.MainBenefits.ToList()
                .FirstOrDefault(p => (int) p.SkuId == 206);

            var data = additionalCardsBenefit?.GetBenefitData<PaymentPageTemplate.API.Model.Benefits.PaymentPageTemplateAdditionalGiftCardModel>();

            return data?.Delta ?? 0;
        }

        private void OnSubmitClicked()
        {
            Complete(ExtendGiftCardsResult.Success);
        }

        /// <summary>
        /// Closing the popup counts as a success, the same as clicking it.
        /// </summary>
        private void OnSubmitClosed(OperationResult<Evtero.Unit> unit)
        {
            Complete(ExtendGiftCardsResult.Success);
        }

        protected override void OnStop()
        {
            // Closes the popup, then detaches both handlers so later events no longer reach
            // Complete, then disposes the view.
            if (_cardResultView != null)
            {
                _cardResultView?.DoClose(Evtero.Unit.Nothing);
                _cardResultView.OnClick -= OnSubmitClicked;
                _cardResultView.Closed -= OnSubmitClosed;
                _cardResultView.Dispose();
            }
        }

        protected override void OnDispose()
        {
        }
    }
}
