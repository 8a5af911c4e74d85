using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.CommonViews.Scroll
{
    /// <summary>
    /// MvcUtils.CreateSliderForScroll for the views that make their controls with the older BRITEVEX.Shared.UIFactory
    /// (not an IUIFactory): the same slider, made by MvcUtils' one body from this factory's controls.
    /// </summary>
    public static class SharedUIFactoryScrollExtensions
    {
        public static TSliderContainer CreateSliderForScroll<TSliderContainer, TSlider>(this BRITEVEX.Shared.UIFactory uiFactory,
            ScrollAreaNode scroll, Size size, IContentManager contentManager)
            where TSliderContainer : BaseSliderContainer
            where TSlider : BaseSlider
        {
            return MvcUtils.CreateSliderForScroll<TSliderContainer, TSlider>(scroll, size, contentManager, uiFactory.CreateAndInitialize<TSliderContainer>, uiFactory.CreateAndInitialize<TSlider>);
        }
    }
}
