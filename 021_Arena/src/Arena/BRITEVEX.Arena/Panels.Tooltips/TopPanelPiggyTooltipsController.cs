/*
 * Drives the piggy-bank tooltips on the shared top-panel tooltip view. It connects two sources:
 * view events, when the user accepts or cancels a quick buy, and event-bus messages from
 * "SM.PiggyBank.API" that ask to show a tooltip, report a button click or a lock change. It
 * replies on the bus with the quick-buy result. Every hookup is made in OnStart and undone in
 * OnStop, so each start/stop cycle subscribes exactly once. Sharing the PiggyMoreCoins promotion
 * adds the coins percentage to the payload and records the share in a dedicated flag.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Model.Sharing;
using BRITEVEX.PiggyBank.API.Service;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Panels.Tooltips
{
    public class TopPanelPiggyTooltipsController : TopPanelTooltipsControllerBase
    {
        private readonly IPiggyBankSettings _piggyBankSetting;
        private readonly IEventBusService _eventBusService;

        /// <summary>
        /// Holds one slot per bus subscription made in OnStart, so OnStop can dispose all of them
        /// together. Each OnStart overwrites the same three slots.
        /// </summary>
        private readonly System.IDisposable[] _eventBusSubscriptions;

        public TopPanelPiggyTooltipsController(FaceliftTopPanelTooltips tooltipsView, 
                                               PromoSettings promoSettings, 
                                               ICommandFactory commandFactory, 
                                               IOverlayFactory overlayFactory,
                                               RenvatraAnalytics analytics, 
                                               GameSession gameSession,
                                               IPiggyBankSettings piggyBankSettings,
                                               IEventBusService eventBusService, ShareCommandProxy shareCommandProxy, ISocialNetworkProfileProvider socialNetworkProfileProvider) 
            : base(tooltipsView, promoSettings, commandFactory, overlayFactory, analytics, gameSession, shareCommandProxy, socialNetworkProfileProvider)
        {
            _piggyBankSetting = piggyBankSettings;
            _eventBusService = eventBusService;

            _eventBusSubscriptions = new System.IDisposable[3];
        }

        public override void HideTooltips()
        {
            TooltipsView.HidePiggyTooltip();
        }

        /// <summary>
        /// Differs from the base version in two ways: the payload includes coinsPercentage from the
        /// promotion's PiggyMoreCoinsData, and a completed share sets IsPromoPiggyMoreCoinsShared
        /// instead of adding to SharedPromotions.
        /// </summary>
        protected override async Task SharePromotion(GamePromotion promoType)
        {
            var data = GameSession.Promotions.Get(promoType).GetData<PiggyMoreCoinsData>();
            var promo = GameSession.Promotions.Get(promoType);
            var sharing = new SpecialPiggyPromotionSharing(promo.Id, promo.Type, SocialNetworkProfileProvider.FirstName, data.coinsPercentage);
            var result = await ShareCommandProxy.Execute("SM.Sharing", "Share", new ShareParams(sharing, ViewContext, StopToken, BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.SharingWindow));

            // Uses IsControllerAlive instead of the stop token to skip recording and tracking once
            // the controller is gone after the await.
            if (!IsControllerAlive) return;
            if (result.ResultType == ShareOperationResult.Completed)
            {
                PromoSettings.IsPromoPiggyMoreCoinsShared = true;
            }

            TrackUi(promoType);
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // These view handlers must be detached in OnStop. Otherwise a restart would attach
            // them twice and each click would publish two results.
            TooltipsView.PiggyQuickBuyClicked += OnQuickBuyClicked;
            TooltipsView.PiggyQuickBuyCanceled += OnQuickBuyCanceled;

            // Index 0 shows the quick-buy tooltip with the bus payload. Index 1 handles piggy
            // button clicks, and index 2 handles lock-state changes.
            _eventBusSubscriptions[0] = _eventBusService.Subscribe<PiggyBank.API.Events.PiggyTooltipData>("SM.PiggyBank.API", "ShowPiggyQuickBuy", ShowPiggyQuickBuyTooltip);
            _eventBusSubscriptions[1] = _eventBusService.SubscribeSimple("SM.PiggyBank.API", "PiggyButtonClicked", HandlePiggyButtonClicked);
            _eventBusSubscriptions[2] = _eventBusService.SubscribeSimple("SM.PiggyBank.API", "PiggyLockedStateChanged", HandlePiggyButtonStateChanged);
        }

        private void HandlePiggyButtonStateChanged()
        {
            // Any change to the lock state closes the piggy tooltip, so a tooltip drawn for the
            // old state does not stay on screen.
            HideTooltips();
        }

        private void HandlePiggyButtonClicked()
        {
            // Shows the lock tooltip only while the piggy is locked and enabled for the player's
            // segment. An unlocked or segment-disabled piggy gets no tooltip. An unlock level of
            // 12 is shown as "12"; the value -1 is shown as "?".
            if (!_piggyBankSetting.IsPiggyUnlocked && _piggyBankSetting.IsPiggyEnabledBySegment)
            {
                var level = _piggyBankSetting.PiggyUnlockLevel;
                TooltipsView.ShowLockPiggyTooltip(level != -1 ? level.ToString() : "?");
            }
        }

        private void OnQuickBuyClicked()
        {
            // Publishes the user's choice back to the piggy-bank module: true for a confirmed
            // quick buy, false for a cancel.
            _eventBusService.Publish("SM.PiggyBank.API", "QuickBuyResult", true);
        }

        private void OnQuickBuyCanceled()
        {
            _eventBusService.Publish("SM.PiggyBank.API", "QuickBuyResult", false);
        }

        private void ShowPiggyQuickBuyTooltip(BRITEVEX.PiggyBank.API.Events.PiggyTooltipData data)
        {
            TooltipsView.ShowPiggyQuickBuyTooltip(data);
        }

        protected override void OnStop()
        {
            TooltipsView.PiggyQuickBuyClicked -= OnQuickBuyClicked;
            TooltipsView.PiggyQuickBuyCanceled -= OnQuickBuyCanceled;
            // Disposes the three bus subscriptions, so no bus message reaches this controller
            // after it stops.
            _eventBusSubscriptions.DisposeAll();
        }

        protected override void OnDispose()
        {
        }
    }
}
