/*
 * Runs a payment popup with coin and booster tabs, each backed by a child buy controller. Each
 * child is created and loaded on first use, then cached by tab name. OnStart subscribes to tab
 * clicks, starts the child for the initial ActiveTab, then awaits the popup until this controller
 * stops or ClosePopup cancels _closePopupCts. Tab clicks remember the previous tab, switch
 * ActiveTab and swap children, reverting the tab if the swap fails. Child events either just close
 * the popup or close it and complete with a purchase result.
 */
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using Autofac;
using Newtonsoft.Json;
using Evtero;
using SYDENOR.Common.UI.Ext;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Outer.View.Common;
using BRITEVEX.Shared.Outer.View.Common.Balance;
using BRITEVEX.Shared.UI;
using BRITEVEX.Shared.Analytics;
using Autofac.Builder;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Payments.Controller.Events;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Results;
using BRITEVEX.Shared.Payments.View;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class PaymentPageController : ControllerWithResultBase<BuyResultBase>
    {
        #region Fields
        readonly UIFactory _uiFactory;
        readonly IOverlayFactory _overlayFactory;
        readonly RenvatraAnalytics _analytics;
	    readonly GameSession _gameSession;
        readonly BuyCoinsController.Factory _coinsFactory;
        readonly BuyBoostersController.Factory _boostersFactory;
        /// <summary>
        /// Children keyed by ActiveTab.ToString(), so each tab's controller is created and loaded
        /// once and reused on later switches.
        /// </summary>
        readonly Dictionary<string, BuyControllerBase> _buyControllers;

        PaymentPagePopup _popup;
        /// <summary>
        /// The child currently started; it is stopped before another child starts.
        /// </summary>
        BuyControllerBase _buyController;
        /// <summary>
        /// Exists only while OnStart awaits the popup; ClosePopup cancels it to end that wait and
        /// does nothing while it is null.
        /// </summary>
        CancellationTokenSource _closePopupCts;
        /// <summary>
        /// Tab shown before the latest click, used to restore ActiveTab when switching fails and to
        /// derive the transaction source.
        /// </summary>
        PaymentPageTabs _lastActiveTab;
        #endregion
        #region Public Properties
        /// <summary>
        /// Chooses the first tab when the controller starts, and tab clicks update it later.
        /// </summary>
        public PaymentPageTabs ActiveTab;
        public TransactionSourceType TransactionSourceType;
        public ApplicationState AppLocation;
        #endregion
        #region Constructors
        public PaymentPageController(UIFactory uiFactory,
                                     IOverlayFactory overlayFactory,
                                     RenvatraAnalytics analytics,
                                     GameSession gameSession,
                                     BuyCoinsController.Factory coinsFactory,
                                     BuyBoostersController.Factory boostersFactory)
        {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _analytics = analytics;
            _gameSession = gameSession;
            _coinsFactory = coinsFactory;
            _boostersFactory = boostersFactory;
            _buyControllers = new Dictionary<string, BuyControllerBase>();
        }
        #endregion
        #region Overridden
        protected override void OnInitialize()
        {
            // Created here so that OnStart, OnStop and OnDispose all work on the same popup.
            _popup = _uiFactory.CreateAndInitialize<PaymentPagePopup>();
        }

        protected override async void OnStart()
        {
            _popup.CoinsTabClicked += OnCoinsTabClicked;
            _popup.BoostersTabClicked += OnBoostersTabClicked;

            // On failure InitializeActiveTab has already closed and completed this controller, so
            // the popup is not shown.
            if (await InitializeActiveTab(isStart: true) == false)
                return;
            try
            {
                _closePopupCts = new CancellationTokenSource();
                // The wait ends either when this controller stops or when ClosePopup cancels
                // _closePopupCts.
                using (var cts = CancellationTokenSource.CreateLinkedTokenSource(StopToken, _closePopupCts.Token))
                {
                    var result = await ViewContext.Show(_popup, cts.Token);

                    // A completed show is logged as an x-click for the active tab, e.g.
                    // /payment-page/coins/x-clicked/, and then the child and this controller
                    // complete without a result.
                    if (result.IsCompleted)
                    {
                        var action = string.Format("/payment-page/{0}/x-clicked/", ActiveTab.ToString().ToLower());
                        _analytics.TrackUI(action);

                        _buyController.Completed();
                        Complete();
                    }
                }
            }
            finally
            {
                // Cleared so that ClosePopup calls made after the wait has ended do nothing.
                _closePopupCts = null;
            }
        }

        protected override void OnStop()
        {
            _popup.CoinsTabClicked -= OnCoinsTabClicked;
            _popup.BoostersTabClicked -= OnBoostersTabClicked;
        }

        protected override void OnDispose()
        {
            _popup.Dispose();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Swaps in the child for ActiveTab. With isStart it also starts the child, or closes and
        /// completes on failure. Tab clicks pass false and handle failure in TabClicked.
        /// </summary>
        private async Task<bool> InitializeActiveTab(bool isStart = false)
        {
            var r = await CraeteAndAddBuyController();

            if (isStart)
            {
                if (r)
                    _buyController.Started();
                else
                {
                    ClosePopup();
                    Complete();
                }
            }

            return r;
        }
        private async Task<bool> CraeteAndAddBuyController()
        {
            // Returns false once this controller is no longer alive, e.g. when it stopped during
            // an earlier await.
            if (IsControllerAlive == false)
                return false;

            var buyController = await GetBuyController();

            // Null means creation or loading failed, and the previous child keeps running.
            if (buyController == null)
                return false;

            switch (ActiveTab)
            {
                case PaymentPageTabs.Coins:
                    // The Coins tab uses a different page layout when the Boosters feature is off.
                    if (_gameSession.IsFeatureEnabled(GameFeature.Boosters))
                    {
                        _popup.Page_ShowCoins();
                    }
                    else
                    {
                        _popup.Page_ShowAB();
                    }
                    
                    break;
                case PaymentPageTabs.Boosters:
                    _popup.Page_ShowBoosters();
                    break;
            }

            // Stopping the old child first keeps only one child running. If the same cached child
            // is chosen again, it is stopped and restarted.
            _buyController?.Stop();

            buyController.Start();

            _buyController = buyController;
            return true;
        }

        private async Task<BuyControllerBase> GetBuyController()
        {
            // A cached child is returned without showing the overlay or loading again.
            if (_buyControllers.ContainsKey(ActiveTab.ToString()))
                return _buyControllers[ActiveTab.ToString()];

            BuyControllerBase newController;

            // The overlay stays up through creation and loading and is removed when the using
            // block ends, including on the early return.
            using (_overlayFactory.Show(ViewContext))
            {
                switch (ActiveTab)
                {
                    case PaymentPageTabs.Coins:
                        newController = await CreateBuyCoinsController();
                        break;
                    case PaymentPageTabs.Boosters:
                        newController = await CreateBoostersController();
                        break;
                    default:
                        newController = null;
                        break;
                }


                // A child implementing ILoadable must load successfully. A failed one is disposed
                // and not cached, so the next visit to that tab tries again.
                if (newController is ILoadable loadable)
                {
                    var loaded = await loadable.Load(this);

                    if (!loaded)
                    {
                        newController.Dispose();
                        return null;
                    }
                }
            }
            
            // Keyed like the lookup above. AddController registers it as a child of this
            // controller.
            _buyControllers.Add(ActiveTab.ToString(), newController);
            AddController(newController);

            return newController;
        }

        private Task<BuyCoinsController> CreateBuyCoinsController()
        {
            // Each child gets the shared popup, the initial transaction source, AppLocation and a
            // child view context of this controller's context.
            var pars = new Parameters(_popup, TransactionSourceType, AppLocation);
            var context = ViewContext.CreateChild();
	        return new ControllerBuilder<BuyCoinsController>(_coinsFactory(pars))
	            .WithContext(context)
	            .BuildAsync();
        }

        private Task<BuyBoostersController> CreateBoostersController()
        {
            var param = new Parameters(_popup, TransactionSourceType, AppLocation);
            var context = ViewContext.CreateChild();
	        return new ControllerBuilder<BuyBoostersController>(_boostersFactory(param))
	            .WithContext(context)
	            .BuildAsync();
        }

        private void OnBoostersTabClicked()
        {
            TabClicking();
            ActiveTab = PaymentPageTabs.Boosters;
            TabClicked();
        }

        private void OnCoinsTabClicked()
        {
            TabClicking();
            ActiveTab = PaymentPageTabs.Coins;
            TabClicked();
        }

        /// <summary>
        /// Records the tab being left before ActiveTab changes, so TabClicked can revert to it and
        /// GetTransactionSourceType can read it.
        /// </summary>
        private void TabClicking()
        {
            _analytics.TrackUI($"/payment-page/{ActiveTab.ToString().ToLower()}/boosters-clicked/");
            _lastActiveTab = ActiveTab;
        }

        /// <summary>
        /// This async void handler runs from the popup's click event without being awaited. On
        /// success the new child's TransactionSourceType comes from the tab left behind and a
        /// UserBuyActionEvent is logged; for example, moving from Coins to Boosters gives CoinsTab.
        /// On failure ActiveTab goes back to the previous tab.
        /// </summary>
        private async void TabClicked()
        {
            var r = await InitializeActiveTab();

            if (r)
            {
                var transactionSourceType = GetTransactionSourceType();
                _buyController.TransactionSourceType = transactionSourceType;

                _analytics.LogEvent(() => new UserBuyActionEvent(transactionSourceType));
            }
            else
                ActiveTab = _lastActiveTab;
        }

        /// <summary>
        /// Maps the previous tab, not the new one. Any value other than Coins or Boosters gives
        /// Unknown.
        /// </summary>
        private TransactionSourceType GetTransactionSourceType()
        {
            switch (_lastActiveTab)
            {
                case PaymentPageTabs.Coins:
                    return TransactionSourceType.CoinsTab; 
                case PaymentPageTabs.Boosters:
                    return TransactionSourceType.BoostersTab;
                default :
                    return TransactionSourceType.Unknown;
            }
        }
        
        #endregion

        /// <summary>
        /// Returns true for the two event types handled here and false for every other event.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is ClosePopupEvent)
                return HandleClosePopup((ClosePopupEvent)e);

            if (e is BuyItemsEvent)
                return HandleBuyItemsEvent((BuyItemsEvent)e);

            return false;
        }

        private bool HandleClosePopup(ClosePopupEvent closePopupEvent)
        {
            // Only ends the popup wait; OnStart decides what follows.
            ClosePopup();
            return true;
        }

        private bool HandleBuyItemsEvent(BuyItemsEvent e)
        {
            ClosePopup();
            // Closing ends the OnStart wait, and this controller then completes with the purchase
            // result carried by the event.
            Complete(e.Result);
            return true;
        }

        private void ClosePopup()
        {
            _closePopupCts?.Cancel();
        }
    }
}
