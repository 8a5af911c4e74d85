using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Direction = Evtero.SceneV2.Widgets.Direction;
using ScrollBarStyle = Evtero.SceneV2.Widgets.ScrollBarStyle;

namespace BRITEVEX.CommonViews.Scroll
{
    /// <summary>
    /// MvcUtils.CreateSliderForScroll for the views that make their controls with the older BRITEVEX.Shared.UIFactory
    /// (not an IUIFactory): the same slider — a track control of the slider's size, and a scroll bar showing the slider
    /// control's sprite at its own size (FixedStrategy) that follows the scroll's content, its track shown with it.
    /// </summary>
    public static class SharedUIFactoryScrollExtensions
    {
        public static TSliderContainer CreateSliderForScroll<TSliderContainer, TSlider>(this BRITEVEX.Shared.UIFactory uiFactory,
            ScrollAreaNode scroll, Size size, IContentManager contentManager)
            where TSliderContainer : BaseSliderContainer
            where TSlider : BaseSlider
        {
            var game = scroll.Game;

            var sliderContainer = uiFactory.CreateAndInitialize<TSliderContainer>();
            sliderContainer.BoundingRect = new Rectangle(size);
            sliderContainer.SpriteNode.SpriteRenderer.Size = size;
            sliderContainer.SpriteNode.NormalSpriteRenderer.StretchMode = StretchMode.RepeatXY;

            var slider = uiFactory.CreateAndInitialize<TSlider>();
            sliderContainer.AddOwnership(slider);

            AbstractSpriteRenderer sliderSpriteRenderer = slider.Sprite;

            var verticalScrollBar = new SpriteContentScrollBarNode(game, new FixedStrategy(), Direction.Vertical, sliderSpriteRenderer, contentManager);
            verticalScrollBar.BoundingRect = new Rectangle(sliderSpriteRenderer.SpriteFrameSheet.FrameArray[sliderSpriteRenderer.Frame].Dimension);
            verticalScrollBar.Style = ScrollBarStyle.IOS;
            verticalScrollBar.VisibleChanged += o => sliderContainer.Visible = o.Visible;

            scroll.VerticalBar = verticalScrollBar;

            sliderContainer.Visible = verticalScrollBar.Visible;
            sliderContainer.AddChild(verticalScrollBar);

            return sliderContainer;
        }
    }
}
