/*
 * Adds an extension on the shared UI factory that builds a slider container and a slider for a
 * scroll area. The work is handed to MvcUtils.CreateSliderForScroll, with this factory's
 * CreateAndInitialize method passed as the creator for each of the two types.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.CommonViews.Scroll
{
    public static class SharedUIFactoryScrollExtensions
    {
        public static TSliderContainer CreateSliderForScroll<TSliderContainer, TSlider>(this BRITEVEX.Shared.UIFactory uiFactory,
            ScrollAreaNode scroll, Size size, IContentManager contentManager)
            where TSliderContainer : BaseSliderContainer
            where TSlider : BaseSlider
        {
            // Both method groups are bound to this uiFactory instance, so every slider part the
            // helper creates comes from the same factory.
            return MvcUtils.CreateSliderForScroll<TSliderContainer, TSlider>(scroll, size, contentManager, uiFactory.CreateAndInitialize<TSliderContainer>, uiFactory.CreateAndInitialize<TSlider>);
        }
    }
}
