/*
 * Shows the store bonus indicator in the top panel. Start waits for the "store_bonus" remote
 * assets and creates the view only if they loaded, then subscribes to bonus changes and clicks.
 * Each update shows the promotion state, shows the normal state, or hides the indicator, and
 * bubbles an event saying whether it is shown. A click bubbles OpenBuyCoinsEvent. Stop
 * unsubscribes and hides the indicator.
 */
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Arena.StoreBonus.Events;
using BRITEVEX.Arena.StoreBonus.View;
using BRITEVEX.Arena.Panels.UI.TopPanelViews;
using BRITEVEX.Promotions.Contracts;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.StoreBonus.Events;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Games.API.Model;
using SM.Gameconfig.API;

namespace BRITEVEX.Arena.StoreBonus.Controller
{
    public class StoreBonusTopPanelIndicatorController : UIControllerWithNotifierBase
    {
        private readonly IPromotionProvider _promotionProvider;
        private readonly IStoreBonusContainer _storeBonusContainer;
        private readonly IUserBonusService _userBonusService;
        private readonly IRemoteAssetsHandler _assetsHandler;

        private StoreBonusTopPanelIndication _storeBonusIndicator;

        public StoreBonusTopPanelIndicatorController(IStoreBonusContainer storeBonusContainer, IUIFactory uiFactory,
            IOverlayFactory overlayFactory, IUserBonusService userBonusService, IPromotionProvider promotionProvider, IRemoteAssetsHandler assetsHandler)
            : base(uiFactory, overlayFactory)
        {
            _userBonusService = userBonusService;
            _storeBonusContainer = storeBonusContainer;
            _promotionProvider = promotionProvider;
            _assetsHandler = assetsHandler;
        }

        public override bool HasFastInitialization => true;

        #region ControllerBase impl

        protected override void OnInitializeEx()
        {
        }

        protected override void OnDisposeEx()
        {
        }

        protected override Task OnStartAsync()
        {
            // The asset request and the follow-up both use StopToken; CreateIndicator gets the
            // loaded flag.
            return _assetsHandler.RequestAndWait("store_bonus", StopToken).Then(CreateIndicator, StopToken);
        }

        protected override Task OnStopAsync()
        {
            // Removing a handler that was never added does nothing, so this also runs cleanly when
            // assets did not load.
            _userBonusService.OnBonusesChanged -= UpdateStoreBonusIndication;
            if (_storeBonusIndicator != null)
            {
                _storeBonusIndicator.OnIndicatorClick -= OnIndicationClick;

                _storeBonusIndicator.StoreBonus_HideStoreBonus();
            }

            return TaskUtils.CompletedTask;
        }
        #endregion

        private async Task CreateIndicator(bool loaded)
        {
            // Without assets there is no view and no subscription, so UpdateStoreBonusIndication
            // never runs with a null indicator.
            if (!loaded)
            {
                return;
            }
            _storeBonusIndicator = await UIFactory.CreateAndInitializeAsync<StoreBonusTopPanelIndication>(StopToken);
            if (_storeBonusIndicator != null)
            {
                _userBonusService.OnBonusesChanged += UpdateStoreBonusIndication;
                _storeBonusIndicator.OnIndicatorClick += OnIndicationClick;
                // Hands the view to the shared container for other code to use.
                _storeBonusContainer.SetStoreBonusIndication(_storeBonusIndicator);
                // Applies the current state at once instead of waiting for the first bonus change.
                UpdateStoreBonusIndication();
            }
        }

        private void OnIndicationClick()
        {
            DispatchBubblingEvent(new OpenBuyCoinsEvent());
        }

        private void UpdateStoreBonusIndication()
        {
            // Shown only if promotions are loaded, the StorePromotions bonus is available, and
            // BoldBet is not enabled; e.g. bonus available with BoldBet on means hidden.
            var showBonus = _promotionProvider.Promotions != null
                && _userBonusService.IsBonusAvailable(BonusTypeId.StorePromotions)
                    && !_promotionProvider.Promotions.IsEnabled(GamePromotion.BoldBet);

            if (showBonus)
            {

                // The promotion look wins over the normal look whenever StoreBonusPromotion is
                // enabled.
                var isPromotion = _promotionProvider.Promotions.IsEnabled(GamePromotion.StoreBonusPromotion);
                if (isPromotion)
                {
                    _storeBonusIndicator.StoreBonus_ShowStoreBonusPromotion();
                }
                else
                {
                    _storeBonusIndicator.StoreBonus_ShowStoreBonusNormal();
                }
            }
            else
            {
                _storeBonusIndicator.StoreBonus_HideStoreBonus();
            }

            // Sent on every update, including hides, so listeners always get the latest state.
            var @event = new StoreBonusIndicationStatusChangedEvent { IndicationShown = showBonus };
            DispatchBubblingEvent(@event);
        }
    }
}
