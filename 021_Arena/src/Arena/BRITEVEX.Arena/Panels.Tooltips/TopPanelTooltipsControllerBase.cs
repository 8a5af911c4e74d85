/*
 * Shared base for the controllers that draw on the top-panel tooltip view. It stores the view and
 * exposes the current top-panel promotion state from the PropertyHolder. It also carries a
 * SharingEnabled flag that the parent controller sets on start. Each subclass must implement
 * HideTooltips, which the parent calls on stop and when it hides all tooltips.
 */
using SYDENOR.Common.View;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Panels.Tooltips
{
    public abstract class TopPanelTooltipsControllerBase : TooltipControllerBase
    {
        protected readonly FaceliftTopPanelTooltips TooltipsView;

        protected TopPanelTooltipsControllerBase(FaceliftTopPanelTooltips tooltipsView,
                                                 PromoSettings promoSettings,
                                                 ICommandFactory commandFactory,
                                                 IOverlayFactory overlayFactory,
                                                 RenvatraAnalytics analytics,
                                                 GameSession gameSession,
                                                 ShareCommandProxy shareCommandProxy,
                                                 ISocialNetworkProfileProvider socialNetworkProfileProvider)
            : base(analytics, gameSession, promoSettings, commandFactory, overlayFactory, shareCommandProxy, socialNetworkProfileProvider)
        {
            TooltipsView = tooltipsView;
        }

        /// <summary>
        /// Passes null for the share proxy and the profile provider. A subclass built through this
        /// constructor cannot use SharePromotion, because the base method dereferences both.
        /// </summary>
        protected TopPanelTooltipsControllerBase(FaceliftTopPanelTooltips tooltipsView,
                                                 PromoSettings promoSettings,
                                                 ICommandFactory commandFactory,
                                                 IOverlayFactory overlayFactory,
                                                 RenvatraAnalytics analytics,
                                                 GameSession gameSession)
            : this(tooltipsView, promoSettings, commandFactory, overlayFactory, analytics, gameSession, null, null)
        {
        }

        /// <summary>
        /// Read from the PropertyHolder on every access, so it always reflects the current
        /// promotion state and not a cached copy.
        /// </summary>
        protected Promotion.Top.TopPanelPromotionsState PromotionsState => PropertyHolder.Get<Promotion.Top.TopPanelPromotionsState>();

        public override bool HasFastInitialization => true;

        /// <summary>
        /// Set by the parent in OnStart. The XP controller offers sharing only when this flag is
        /// set and the promotion has not been shared yet.
        /// </summary>
        public bool SharingEnabled { get; set; }

        public abstract void HideTooltips();

        /// <summary>
        /// The default reports that nothing was shown; subclasses may override it.
        /// </summary>
        public virtual bool ShowTooltips()
        {
            return false;
        }
    }
}
