/*
 * Supplies the segmented overlay base with a fixed OverlaySettings instance through the overridden
 * property, while the caller's settings go only to the base constructor.
 */
using Evtero;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace BRITEVEX.CommonViews.Overlays
{
    /// <summary>
    ///     OverlayFactory that creates OverlayView that just make screen appear black
    /// </summary>
    public class BlackOverlayFactory : SegmentedOverlayFactory
    {
        public const float BlackFadeEndValue = 1f;
        private readonly OverlaySettings _overlaySettings;

        public BlackOverlayFactory(Game game, UIFactory uiFactory, INavigationStack navigationStack,
            OverlaySettings settings) : base(game, uiFactory, navigationStack, settings, null, null)
        {
            // The fade runs from 0 to BlackFadeEndValue (1) over 1000 ms and the indicator appears
            // over 1000 ms, whatever settings argument is passed.
            _overlaySettings = new OverlaySettings(1000, 1000, 0, BlackFadeEndValue);
        }

        protected override OverlaySettings OverlaySettings => _overlaySettings;
    }
}
