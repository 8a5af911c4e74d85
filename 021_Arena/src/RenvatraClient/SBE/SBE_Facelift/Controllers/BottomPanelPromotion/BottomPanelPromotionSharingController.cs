/*
 * Handles the share button on the bottom panel's Turbo tooltip. OnStart pushes the sharing-enabled
 * setting to the view and subscribes to its share click, and OnStop unsubscribes. A click is acted
 * on only while the state's PromoBonus is Turbo: it builds a Turbo sharing payload from the
 * promotion data and the player's first name, runs the share command, marks Turbo as shared on
 * success and logs a share event. The view context follows the parent's IViewContext whenever that
 * property is dispatched.
 */
using System;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SF.UI.UIMessage.Controllers.RegistrationReminders;
using BRITEVEX.Analytics;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Model.Sharing;
using BRITEVEX.RegistrationReminders.API.Model;
using SM.Segmentation.API.FeatureConfigs;
using SM.Segmentation.API.FeatureExtension;
using SM.Segmentation.Inbox;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.UIMessages;
using BRITEVEX.Sharing.API.Command;

namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public class BottomPanelPromotionSharingController : ControllerBase
    {
        private readonly GameSession _gameSession;
        private readonly PromoSettings _promoSettings;
        private readonly PromotionSharingSettings _promotionSharingSettings;
        private readonly RenvatraAnalytics _analytics;
        private readonly ShareCommandProxy _shareCommandProxy;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;

        public BottomPanelPromotionSharingController(
            GameSession gameSession,
            PromoSettings promoSettings,
            PromotionSharingSettings promotionSharingSettings,
            RenvatraAnalytics analytics,
            ShareCommandProxy shareCommandProxy,
            ISocialNetworkProfileProvider socialNetworkProfileProvider)
        {
            _gameSession = gameSession;
            _promoSettings = promoSettings;
            _promotionSharingSettings = promotionSharingSettings;
            _analytics = analytics;
            _shareCommandProxy = shareCommandProxy;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
        }

        private IViewContext ParentViewContext
        {
            get { return PropertyHolder.Get<IViewContext>(); }
        }

        private IBottomPanelPromotionSharingView BottomPanelPromotionSharingView
        {
            get { return PropertyHolder.Get<IBottomPanelPromotionSharingView>(); }
        }

        private BottomPanelPromotionsState PromotionsState
        {
            get { return PropertyHolder.Get<BottomPanelPromotionsState>(); }
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // Sharing availability is read from PromotionSharingSettings each time the controller
            // starts, not once at construction.
            BottomPanelPromotionSharingView.IsSharingEnabled = _promotionSharingSettings.SharingEnabled();
            BottomPanelPromotionSharingView.HrTooltipShareBtnClicked += OnHrTooltipInfoShareBtnClicked;
        }

        protected override void OnStop()
        {
            // Removes the same handler that OnStart added, so a stopped controller no longer
            // reacts to share clicks.
            BottomPanelPromotionSharingView.HrTooltipShareBtnClicked -= OnHrTooltipInfoShareBtnClicked;
        }

        protected override void OnDispose()
        {
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            base.HandleEvent(e);

            var pde = e as Core.Controllers.Infra.PropertyDispatchEvent;
            if (pde != null)
            {
                // The parent's IViewContext is used only when that type is the dispatched key;
                // false is returned in every case, so the event is never treated as consumed.
                if (Equals(pde.Key, typeof (IViewContext)))
                {
                    SetViewContext(ParentViewContext);
                }
            }

            return false;
        }

        /// <summary>
        /// Same logging as BottomPanelPromotionControllerBase.TrackUI, but here isImpression
        /// defaults to true, so a call without the second argument logs an impression.
        /// </summary>
        protected void TrackUI(GamePromotion promoType, bool isImpression = true)
        {
            if (isImpression)
            {
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogImpressionEvent(promoType.ToAnalitycs().Item1))
                        .ApplyFunnel("transaction")
                        .Build());
            }
            else
            {
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogShareEvent(promoType.ToAnalitycs().Item1))
                        .ApplyFunnel("transaction")
                        .Build());
            }
        }

        /// <summary>
        /// Being an async void event handler, it hands control back to the view at the first await;
        /// the settings update and the analytics call run only after the share command completes.
        /// </summary>
        private async void OnHrTooltipInfoShareBtnClicked()
        {
            if (PromotionsState.PromoBonus == GamePromotion.Turbo)
            {
                var promo = _gameSession.Promotions.Get(GamePromotion.Turbo);
                var promoData = promo.GetData<TurboSpecialBonusData>();
                // The hours value comes from hoursForPayer when BonusModel exists and RecentPayer
                // is set, and from hoursForNonPayer otherwise; a null BonusModel counts as a
                // non-payer.
                var multipier = (_gameSession.BonusModel != null && _gameSession.BonusModel.RecentPayer)
                    ? promoData.hoursForPayer
                    : promoData.hoursForNonPayer;

                // Passes hours times promoData.multiplier, then the hours alone; for example a
                // recent payer with hoursForPayer 3 and multiplier 2 gives 6 and 3.
                var sharing = new SpecialTurboPromotionSharing(promo.Id, promo.Type, _socialNetworkProfileProvider.FirstName, multipier*promoData.multiplier, multipier);
                var result = await _shareCommandProxy.Execute("SM.Sharing", "Share", new ShareParams(sharing, ViewContext, StopToken, RegistrationReminderTriggers.Sharing));
                // Only a Success result sets IsPromoTurboShared; any other result leaves the flag
                // as it was.
                if (result.ResultType == ShareOperationResult.Success)
                {
                    _promoSettings.IsPromoTurboShared = true;
                }

                // Runs whatever the share result was, and logs a share event rather than an
                // impression.
                TrackUI(GamePromotion.Turbo, false);
            }
        }
    }
}
