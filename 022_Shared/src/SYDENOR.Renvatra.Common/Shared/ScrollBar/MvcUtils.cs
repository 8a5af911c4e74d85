/*
 * Helpers that assemble scrollable lists from scene controls. CreateSliderForScroll builds a tiled
 * background container, a slider whose sprite serves as the thumb, and a vertical scroll bar; it
 * attaches the bar to a scroll area and keeps the background's visibility in step with the bar.
 * CreateScroll, CreateEmptyScroll and CreateStaticGrid bind model items to view items, create a
 * table sized to the target container and add it there. Of these, only CreateScroll sets a data
 * model, and it does so after the scroll bar is attached. A mask-and-glow effect builder and a
 * scroll behaviour that ignores all input complete the set.
 */
using System;
using ContentSystem.Scenes;
using Evtero;
using SYDENOR.Common.View;
using SYDENOR.Common.UI.ModelView;
using SYDENOR.Common.UI;
using Evtero.MVC;
using Evtero.Scene;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Threading;
using System.Threading.Tasks;
using Evtero.Utils;
using Evtero.Renderers;
using Evtero.Disposables;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Graphics.Effects;
using Direction = Evtero.SceneV2.Widgets.Direction;
using ScrollBarStyle = Evtero.SceneV2.Widgets.ScrollBarStyle;

namespace BRITEVEX.CommonViews.Scroll
{
    public static class MvcUtils
    {
        /// <summary>
        /// Convenience overload that uses the default SliderContainer and Slider types.
        /// </summary>
        public static SliderContainer CreateSliderForScroll(this UIFactory uiFactory, ScrollAreaNode scroll, Size size, IContentManager contentManager)
        {
            return CreateSliderForScroll<SliderContainer, Slider>(uiFactory, scroll, size, contentManager);
        }

        public static TSliderContainer CreateSliderForScroll<TSliderContainer, TSlider>(this IUIFactory uiFactory, ScrollAreaNode scroll, Size size, IContentManager contentManager)
            where TSliderContainer : BaseSliderContainer 
            where TSlider : BaseSlider
        {
            // The UI factory's CreateAndInitialize methods are passed as the creators, so both
            // controls come back already initialized.
            return CreateSliderForScroll<TSliderContainer, TSlider>(scroll, size, contentManager, uiFactory.CreateAndInitialize<TSliderContainer>, uiFactory.CreateAndInitialize<TSlider>);
        }

        /// <summary>
        /// Core overload that takes creator delegates. The returned container owns the slider and
        /// holds the scroll bar as a child. Callers still have to add the returned container to
        /// their own tree, as CreateScroll and CreateEmptyScroll do.
        /// </summary>
        public static TSliderContainer CreateSliderForScroll<TSliderContainer, TSlider>(ScrollAreaNode scroll, Size size, IContentManager contentManager,
            Func<TSliderContainer> createSliderContainer, Func<TSlider> createSlider)
            where TSliderContainer : BaseSliderContainer 
            where TSlider : BaseSlider
        {
            var game = scroll.Game;

            // create decorative sprite + material
            var sliderContainer = createSliderContainer();
            // The container bounds and its background sprite both take the full requested size.
            sliderContainer.BoundingRect = new Rectangle(size);
            sliderContainer.SpriteNode.SpriteRenderer.Size = size;
            // RepeatXY tiles the background image across that size in both directions.
            sliderContainer.SpriteNode.NormalSpriteRenderer.StretchMode = StretchMode.RepeatXY;

            var slider = createSlider();

            // The slider control is owned by the container rather than added as a child; only its
            // sprite renderer is used, and it is passed to the scroll bar below.
            sliderContainer.AddOwnership(slider);

            AbstractSpriteRenderer sliderSpriteRenderer = slider.Sprite;

            // create scroll bar
            var verticalScrollBar = new SpriteContentScrollBarNode(game, new FixedStrategy(), Direction.Vertical, sliderSpriteRenderer, contentManager);
            // The bar's bounds equal the dimension of the slider sprite's current frame, so the
            // thumb graphic sets the bar size.
            verticalScrollBar.BoundingRect = new Rectangle(sliderSpriteRenderer.SpriteFrameSheet.FrameArray[sliderSpriteRenderer.Frame].Dimension);
            verticalScrollBar.Style = ScrollBarStyle.IOS;

            // After this, whenever the bar hides or shows itself, the background follows.
            verticalScrollBar.VisibleChanged += o => sliderContainer.Visible = o.Visible; // synchronize with custom scroll from FSA

            // Attaches the new bar to the scroll area as its vertical bar, replacing whatever was
            // set there before.
            scroll.VerticalBar = verticalScrollBar;

            // Initial sync, because VisibleChanged reports only later changes.
            sliderContainer.Visible = verticalScrollBar.Visible;
            sliderContainer.AddChild(verticalScrollBar);

            return sliderContainer;
        }

        /// <summary>
        /// Builds a table that shows TModelItem data through TViewItem views, fills it from
        /// dataModel, and then switches to the game thread to place it in scrollContainer. If
        /// scrollContainer was disposed in the meantime, everything built here is disposed and null
        /// is returned. onAdd runs only after a successful insert.
        /// </summary>
        public static async Task<TableNode> CreateScroll<TViewItem, TModelItem>(AbstractModel dataModel, UIFactory uiFactory, 
            ContainerNode scrollContainer, ContainerNode sliderContainer, IContentManager contentManager, 
            Action onAdd = null, int columns = 1)
            where TViewItem : IDataView<TModelItem>, IDisposableOwner
        {
            var dataViewBinding = new DataViewBindingEx();
            dataViewBinding.Bind<TModelItem, TViewItem>();
            // Each view item is created through the UI factory, so every view comes initialized.
            dataViewBinding.RegisterViewFactory(uiFactory.CreateAndInitialize<TViewItem>);

            // The table takes the scroll container's size; columns divides its width.
            var table = ModelViewUtils.CreateTableNode(scrollContainer.Game, dataViewBinding, scrollContainer.BoundingRect.Size(), columns);
            // The table is the scroll area the bar is attached to, and the slider is sized to the
            // slider container.
            var slider = CreateSliderForScroll(uiFactory, table, sliderContainer.BoundingRect.Size(), contentManager);

            // reset data model after other init, so that other init does not override scroll position
            table.DataModel = dataModel; 

            // initialize tree, otherwise stacked components cause problems in other classes
            table.Initialize();
            // The slider container parameter is initialized before the new slider is added to it
            // below.
            sliderContainer.Initialize();

            // Everything after this point runs on the game thread, where the scene tree is
            // changed.
            await SwitchContext.To(scrollContainer.Game.GameThreadEnvironment);

            // The target was disposed while the context switched, so nothing is inserted; the
            // slider container parameter is disposed along with the new table.
            if (scrollContainer.IsDisposed)
            {
                sliderContainer.Dispose();
                dataViewBinding.Dispose();
                table.Dispose();
                table = null;
                return null;
            }

            // Any previous content is removed first, so repeated calls replace the table instead
            // of stacking tables.
            scrollContainer.RemoveAllChildren();
            scrollContainer.AddChild(table);

            sliderContainer.AddChild(slider);

            // Called only once both the table and the slider are in place.
            if (onAdd != null)
                onAdd();

            return table;
        }

        /// <summary>
        /// Synchronous variant with no data model and no thread switch. The table starts empty and
        /// is appended to scrollContainer without removing its existing children, so two calls
        /// leave two tables.
        /// </summary>
        public static TableNode CreateEmptyScroll<TViewItem, TModelItem>(UIFactory uiFactory, ContainerNode scrollContainer, ContainerNode sliderContainer, IContentManager contentManager, int columns = 1)
            where TViewItem : IDataView<TModelItem>, IDisposableOwner
        {
            var dataViewBinding = new DataViewBindingEx();
            dataViewBinding.Bind<TModelItem, TViewItem>();
            dataViewBinding.RegisterViewFactory(uiFactory.CreateAndInitialize<TViewItem>);

            var table = ModelViewUtils.CreateTableNode(scrollContainer.Game, dataViewBinding, scrollContainer.BoundingRect.Size(), columns);
            var slider = CreateSliderForScroll(uiFactory, table, sliderContainer.BoundingRect.Size(), contentManager);

            // initialize tree, otherwise stacked components cause problems in other classes
            table.Initialize();
            sliderContainer.Initialize();

            scrollContainer.AddChild(table);

            sliderContainer.AddChild(slider);

            return table;
        }

        /// <summary>
        /// Builds a table with no scroll bar, using NoScrollBehavior so its content stays where it
        /// is. As in CreateEmptyScroll, no data model is set and the table is appended to the
        /// container.
        /// </summary>
        public static TableNode CreateStaticGrid<TViewItem, TModelItem>(UIFactory uiFactory, ContainerNode scrollContainer, int columns = 1)
                    where TViewItem : IDataView<TModelItem>, IDisposableOwner
        {
            var dataViewBinding = new DataViewBindingEx();
            dataViewBinding.Bind<TModelItem, TViewItem>();
            dataViewBinding.RegisterViewFactory(uiFactory.CreateAndInitialize<TViewItem>);

            var table = ModelViewUtils.CreateTableNode(scrollContainer.Game, dataViewBinding, scrollContainer.BoundingRect.Size(), columns);

            // Replaces the table's default scrolling, so drag input has no effect.
            table.ScrollBehaviour = new NoScrollBehavior();

            // initialize tree, otherwise stacked components cause problems in other classes
            table.Initialize();

            scrollContainer.AddChild(table);

            return table;
        }

        /// <summary>
        /// Creates an effect that combines multi-texture and mask features. A mask texture is
        /// modulated in as the second texture, and a border-glow texture is applied with Decal as
        /// the third. Both textures are loaded by name from the given content manager.
        /// </summary>
        public static Effect CreateMaskAndGlowEffect(IContentManager cm, Game game)
        {
            // The cast requires the factory to return an object implementing IMultiTexture when
            // asked for these interface flags; otherwise it throws InvalidCastException.
            IMultiTexture effect = (IMultiTexture)game.RenderSupport.EffectFactory.CreateEffect(MultiTexture.InterfaceMask | Mask.InterfaceMask);

            effect.SecondTexture = cm.Load<Texture2D>("texture mask.png");
            effect.ThirdTexture = cm.Load<Texture2D>("texture border glow.png");
            effect.SecondTextureFunction = TextureFunction.Modulate;
            effect.ThirdTextureFunction = TextureFunction.Decal;

            // Returned as an Effect, ready to be assigned to a node.
            return (Effect)effect;
        }
    }

    /// <summary>
    /// Scroll behaviour in which every handler does nothing, so touch down, drag and release never
    /// move the content.
    /// </summary>
    public class NoScrollBehavior : ScrollBehavior
    {
        public override void Cancel()
        {
        }

        public override void Down(Vector2D position)
        {
        }

        public override void Move(Vector2D position, float dx, float dy, float dt)
        {
        }

        /// <summary>
        /// Size updates are ignored as well, because nothing is ever scrolled.
        /// </summary>
        public override void SetParams(in Size scrollSize, in Size contentSize)
        {
        }

        public override void Up(Vector2D position, float dx, float dy, float dt)
        {
        }
    }
}
