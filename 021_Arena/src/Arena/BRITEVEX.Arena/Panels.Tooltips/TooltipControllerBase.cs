/*
 * Base for tooltip controllers that can share a game promotion and log a promotion-dialog
 * impression. Derived controllers receive the analytics, session, settings, factories, share proxy
 * and profile provider from the constructor and use them through protected fields. SharePromotion
 * runs the share command, records a completed share in PromoSettings, and then calls TrackUi.
 * Subclasses may override SharePromotion, as the piggy controller does to change the payload and
 * the flag it records.
 */
using System.Threading.Tasks;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Arena.Panels.Promotion;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Model.Sharing;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Arena.Panels.Tooltips
{
    public abstract class TooltipControllerBase : ControllerBase
    {
        protected readonly RenvatraAnalytics Analytics;

        protected readonly GameSession GameSession;
        protected readonly PromoSettings PromoSettings;
        protected readonly ICommandFactory CommandFactory;
        protected readonly IOverlayFactory OverlayFactory;
        protected readonly ShareCommandProxy ShareCommandProxy;
        protected readonly ISocialNetworkProfileProvider SocialNetworkProfileProvider;

        protected TooltipControllerBase(RenvatraAnalytics analytics, GameSession gameSession, PromoSettings promoSettings, ICommandFactory commandFactory, IOverlayFactory overlayFactory, ShareCommandProxy shareCommandProxy, ISocialNetworkProfileProvider socialNetworkProfileProvider)
        {
            Analytics = analytics;
            GameSession = gameSession;
            PromoSettings = promoSettings;
            CommandFactory = commandFactory;
            OverlayFactory = overlayFactory;
            ShareCommandProxy = shareCommandProxy;
            SocialNetworkProfileProvider = socialNetworkProfileProvider;
        }

        /// <summary>
        /// Looks up the promotion in the session, builds the sharing payload with the player's
        /// first name, and awaits the "SM.Sharing" command.
        /// </summary>
        protected virtual async Task SharePromotion(GamePromotion promoType)
        {
            var promo = GameSession.Promotions.Get(promoType);
            var sharing = new SpecialPromotionSharing(promo.Id, promo.Type, SocialNetworkProfileProvider.FirstName);
            var result = await ShareCommandProxy.Execute("SM.Sharing", "Share", new ShareParams(sharing, ViewContext, StopToken, BRITEVEX.RegistrationReminders.API.Model.RegistrationReminderTriggers.SharingWindow));

            // The controller may have been stopped while the share dialog was open. In that case
            // the method returns without recording the share and without tracking.
            if (StopToken.IsCancellationRequested)
            {
                return;
            }
            // Adding the promotion to SharedPromotions is what later turns off the share option in
            // the XP tooltips. Only a Completed result counts; any other result is still tracked
            // but not recorded.
            if (result.ResultType == ShareOperationResult.Completed)
            {
                PromoSettings.SharedPromotions.Add(promoType);
            }

            TrackUi(promoType);
        }

        /// <summary>
        /// Uses only the numeric code (Item1) from ToAnalitycs as the impression event id, tagged
        /// with the "transaction" funnel. A promotion with no mapping yields code 0.
        /// </summary>
        protected void TrackUi(GamePromotion promoType)
        {
            var promoEvent = GamePromotionExtensions.ToAnalitycs(promoType);
            Analytics.LogEvent(Analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogImpressionEvent(promoEvent.Item1)).ApplyFunnel("transaction").Build());
        }
    }
}
