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

        // A tooltip controller that shares nothing (TopPanelBoostMeTooltipsController): no share proxy nor social profile.
        protected TopPanelTooltipsControllerBase(FaceliftTopPanelTooltips tooltipsView,
                                                 PromoSettings promoSettings,
                                                 ICommandFactory commandFactory,
                                                 IOverlayFactory overlayFactory,
                                                 RenvatraAnalytics analytics,
                                                 GameSession gameSession)
            : this(tooltipsView, promoSettings, commandFactory, overlayFactory, analytics, gameSession, null, null)
        {
        }

        protected Promotion.Top.TopPanelPromotionsState PromotionsState => PropertyHolder.Get<Promotion.Top.TopPanelPromotionsState>();

        public override bool HasFastInitialization => true;

        public bool SharingEnabled { get; set; }

        public abstract void HideTooltips();

        // Shows the panel's promotion tooltip if one is due; true when the tooltip stays shown. A controller with no
        // promotion tooltip of its own shows none.
        public virtual bool ShowTooltips()
        {
            return false;
        }
    }
}
