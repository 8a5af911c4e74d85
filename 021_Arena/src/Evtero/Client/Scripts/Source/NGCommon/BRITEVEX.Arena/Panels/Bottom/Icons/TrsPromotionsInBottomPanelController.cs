/*
 * Drives the bottom-panel badge for two promotion types, StatusBoost and DoubleSp. It reads the
 * session's promotions and tells the view which badge to show. OnStart shows a badge for any
 * promotion already enabled and subscribes to the view's share click, and OnStop removes that
 * subscription. Later changes arrive as PromotionsUpdatedEvent through HandleEvent. The promotion
 * last found is kept in _activeTrsPromotion, so the badge choice and the share action both act on
 * it.
 */
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Tooltips;
using BRITEVEX.Arena.Panels.TopPanelParts.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.View;
using Core.Controllers.Infra.Events;
using System;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class TrsPromotionsInBottomPanelController : TooltipControllerBase
    {
        private readonly ITelraniaRewardsPromotionsView _trsPromoView;
        /// <summary>
        /// Holds the promotion last found enabled. The badge switch reads it, and it is passed to
        /// SharePromotion when share is clicked.
        /// </summary>
        private GamePromotion _activeTrsPromotion;

        public TrsPromotionsInBottomPanelController(ITelraniaRewardsPromotionsView trsPromoView,
            RenvatraAnalytics analytics,
            GameSession gameSession,
            PromoSettings promoSettings,
            ICommandFactory commandFactory,
            IOverlayFactory overlayFactory,
            ShareCommandProxy shareCommandProxy,
            ISocialNetworkProfileProvider socialNetworkProfileProvider) : base(analytics,
                gameSession,
                promoSettings,
                commandFactory,
                overlayFactory,
                shareCommandProxy,
                socialNetworkProfileProvider)
        {
            _trsPromoView = trsPromoView;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {

        }

        protected override void OnStart()
        {
            ShowActiveIndication();

            // OnStop removes this same handler, so start and stop must come in pairs. A second
            // OnStart without a stop would add the handler twice.
            _trsPromoView.ShareRewardsClicked += HandleShareClicked;
        }

        protected override void OnStop()
        {
            _trsPromoView.ShareRewardsClicked -= HandleShareClicked;
        }

        protected override void OnDispose()
        {

        }

        /// <summary>
        /// Runs on each promotions update. If one of the two promotions is enabled, its id is
        /// stored, its badge is shown and the tooltip flag is set. If neither is enabled, the badge
        /// is hidden.
        /// </summary>
        private void UpdatePromotionIndications()
        {
            var activeTrsPromotion = GameSession.Promotions.GetFirstEnabled(GamePromotion.StatusBoost,
                GamePromotion.DoubleSp);

            if (activeTrsPromotion != null)
            {
                _activeTrsPromotion = activeTrsPromotion.Id;

                ShowTrsPromoIndication();

                CheckPromoTooltips();
            }
            else
            {
                HidePromoIndications();
            }
        }

        /// <summary>
        /// The flag lives on the shared PromoSettings, and this code only ever sets it to true,
        /// never back.
        /// </summary>
        private void CheckPromoTooltips()
        {
            if (!PromoSettings.HasSeenTrsTooltipInThisSession)
            {
                PromoSettings.HasSeenTrsTooltipInThisSession = true;
            }
        }

        /// <summary>
        /// Called only from OnStart. Unlike UpdatePromotionIndications, it neither hides the badge
        /// when nothing is enabled nor touches the tooltip flag.
        /// </summary>
        private void ShowActiveIndication()
        {
            var activeTrsPromotion = GameSession.Promotions.GetFirstEnabled(GamePromotion.StatusBoost,
                GamePromotion.DoubleSp);

            if (activeTrsPromotion != null)
            {
                _activeTrsPromotion = activeTrsPromotion.Id;

                ShowTrsPromoIndication();
            }
        }

        private void ShowTrsPromoIndication()
        {
            // A value matching neither case leaves the view unchanged.
            switch (_activeTrsPromotion)
            {
                case GamePromotion.StatusBoost:
                    _trsPromoView.ShowStatusBoostBadge();
                    break;

                case GamePromotion.DoubleSp:
                    _trsPromoView.ShowDoubleSpBadge();
                    break;
            }
        }

        private void HidePromoIndications()
        {
            _trsPromoView.HideBadge();
        }

        /// <summary>
        /// A promotions update is handled here and returns false without reaching the base handler.
        /// Every other event goes to TooltipControllerBase.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is PromotionsUpdatedEvent)
            {
                UpdatePromotionIndications();
                return false;
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Declared async void so it can serve as the view's Action handler. It shares the stored
        /// promotion; if none was ever found, the field still holds its default.
        /// </summary>
        private async void HandleShareClicked()
        {
            await SharePromotion(_activeTrsPromotion);
        }
    }
}
