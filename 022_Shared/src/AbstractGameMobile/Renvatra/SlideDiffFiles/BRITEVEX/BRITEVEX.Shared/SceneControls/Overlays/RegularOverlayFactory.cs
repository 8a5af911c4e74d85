using Evtero;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.View;

namespace BRITEVEX.CommonViews.Overlays
{
    /// <summary>
    ///     OverlayFactory that creates LoadingView that displays progress,
    ///     manages cursor visibility and disables ui
    /// </summary>
    public class RegularOverlayFactory : SegmentedOverlayFactory, IAnonimusOverlayFactory, IOverlayFactoryWithText
    {
        public RegularOverlayFactory(Game game, UIFactory uiFactory, INavigationStack navigationStack,
            OverlaySettings settings)
            : base(game, uiFactory, navigationStack, settings, null, null)
        {
        }
    }
}
