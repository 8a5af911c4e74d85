/*
 * Helpers that build table views inside existing scene containers. Each binds a model type to a
 * view type, whose views are made through UIFactory, and sizes the table to its container. They
 * differ in setup. CreateScroll attaches data and a vertical slider after switching to the game's
 * context. CreateEmptyScroll attaches an empty table and slider at once. CreateGrid has no slider.
 * CreateStaticGrid also ignores scroll input. A separate helper builds a mask-and-glow render
 * effect.
 */
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.Shared.Gifts.View;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Utils
{
    public static class MvcUtils
    {
        /// <summary>
        /// Builds the slider column: the container and its sprite take the given size, and the
        /// sprite stretches to the container. A fixed vertical scroll bar is made from the slider's
        /// sprite and sized to that sprite's current frame.
        /// </summary>
        public static SliderContainer CreateSliderForScroll(UIFactory uiFactory, ScrollArea scroll, Size size)
        {
            var game = scroll.Game;
            var sliderContainer = uiFactory.CreateAndInitialize<SliderContainer>();
            sliderContainer.Model.Size = size;
            sliderContainer.SpriteSceneObject.Model.Size = size;
            sliderContainer.SpriteSceneObject.NormalSprite.DimensionSource = DimensionSource.Container;

            var slider = uiFactory.CreateAndInitialize<Slider>();
            var sprite = slider.Sprite;
            var scrollBar = new FixedScrollBar(game, sprite.SpriteFrameSheet, sprite, Evtero.SceneV2.Widgets.Direction.Vertical);
            scrollBar.Model.Size = sprite.SpriteFrameSheet.GetFrames()[sprite.Frame].Dimension;
            scrollBar.Style = ScrollBarStyle.Fixed;

            // Keeps the container's visibility in step with the scroll bar for later changes. The
            // next assignment copies the current value, which the handler has not set yet.
            scrollBar.VisibleChanged += (o) => sliderContainer.Visible = o.Visible;
            scroll.VerticalBar = scrollBar;
            sliderContainer.Visible = scrollBar.Visible;
            sliderContainer.AddChild(scrollBar);
            return sliderContainer;
        }

        /// <summary>
        /// Returns null when scrollContainer was disposed before the context switch completed, so
        /// callers must check the result. onAdd runs only after a successful attach.
        /// </summary>
        public static async Task<TableView> CreateScroll<TViewItem, TModelItem>(
            Evtero.MVC.AbstractModel dataModel,
            UIFactory uiFactory, 
            Evtero.Scene.SceneObject scrollContainer, 
            Evtero.Scene.SceneObject sliderContainer, 
            System.Action onAdd = null,
            int columns = 1)
            where TViewItem : IDataView<TModelItem>  
        {
            var dataViewBinding = new DataViewBindingEx();
            dataViewBinding.Bind<TModelItem, TViewItem>();
            dataViewBinding.RegisterViewFactory(uiFactory.CreateAndInitialize<TViewItem>);
            var tableView = ModelViewUtils.CreateTable(scrollContainer.Game, dataViewBinding, scrollContainer.Model.Size, columns);

            var sliderContainerObject = CreateSliderForScroll(uiFactory, tableView, sliderContainer.Model.Size);

            tableView.DataModel = dataModel;
            tableView.Initialize();
            sliderContainer.Initialize();

            // The await resumes on the game's context. The container can be disposed during the
            // wait, so that is checked before anything is attached.
            await SwitchContext.To(scrollContainer.Game);
            if (scrollContainer.IsDisposed)
            {
                // Nothing was attached, so every object created here is disposed instead.
                sliderContainer.Dispose();
                dataViewBinding.Dispose();
                tableView.Dispose();
                tableView = null;
            }
            else
            {
                // Removes the container's existing children, leaving the table as its only child.
                scrollContainer.RemoveAllChildren();
                scrollContainer.AddChild(tableView);
                sliderContainer.AddChild(sliderContainerObject);
                if (onAdd != null)
                    onAdd();
            }
            return tableView;
        }

        /// <summary>
        /// Same as CreateScroll but without a data model, context switch, disposal check or child
        /// clearing. It runs synchronously and keeps the container's existing children.
        /// </summary>
        public static TableView CreateEmptyScroll<TViewItem, TModelItem>(
            UIFactory uiFactory,
            Evtero.Scene.SceneObject scrollContainer,
            Evtero.Scene.SceneObject sliderContainer,
            int columns = 1)
            where TViewItem : IDataView<TModelItem>
        {
            var dataViewBinding = new DataViewBindingEx();
            dataViewBinding.Bind<TModelItem, TViewItem>();
            dataViewBinding.RegisterViewFactory(uiFactory.CreateAndInitialize<TViewItem>);
            var tableView = ModelViewUtils.CreateTable(scrollContainer.Game, dataViewBinding, scrollContainer.Model.Size, columns);

            var sliderContainerObject = CreateSliderForScroll(uiFactory, tableView, sliderContainer.Model.Size);

            tableView.Initialize();
            sliderContainer.Initialize();

            scrollContainer.AddChild(tableView);
            sliderContainer.AddChild(sliderContainerObject);
            return tableView;
        }

        /// <summary>
        /// A table with no slider, added to the container right after initialization.
        /// </summary>
        public static TableView CreateGrid<TViewItem, TModelItem>(
            UIFactory uiFactory,
            Evtero.Scene.SceneObject scrollContainer,
            int columns = 1)
            where TViewItem : IDataView<TModelItem>
        {
            var dataViewBinding = new DataViewBindingEx();
            dataViewBinding.Bind<TModelItem, TViewItem>();
            dataViewBinding.RegisterViewFactory(uiFactory.CreateAndInitialize<TViewItem>);
            var tableView = ModelViewUtils.CreateTable(scrollContainer.Game, dataViewBinding, scrollContainer.Model.Size, columns);
            
            tableView.Initialize();

            scrollContainer.AddChild(tableView);
            return tableView;
        }

        public static TableView CreateStaticGrid<TViewItem, TModelItem>(
            UIFactory uiFactory,
            Evtero.Scene.SceneObject scrollContainer,
            int columns = 1)
            where TViewItem : IDataView<TModelItem>
        {
            var dataViewBinding = new DataViewBindingEx();
            dataViewBinding.Bind<TModelItem, TViewItem>();
            dataViewBinding.RegisterViewFactory(uiFactory.CreateAndInitialize<TViewItem>);
            var tableView = ModelViewUtils.CreateTable(scrollContainer.Game, dataViewBinding, scrollContainer.Model.Size, columns);

            // Scroll input is ignored, so the grid stays at its initial position.
            tableView.ScrollBehaviour = new NoScrollBehavior();

            tableView.Initialize();

            scrollContainer.AddChild(tableView);
            return tableView;
        }

        public static Evtero.Graphics.RenderFilters.Joint CreateMaskAndGlowEffect(IContentManager cm,Evtero.Game game)
        {
            // The cast assumes the registrator returns a Joint for the mask and multi-texture
            // pair. The second texture acts as a mask, and the third is drawn as the front pixel
            // for the glow. Both are loaded through the given content manager.
            var effect = (Evtero.Graphics.RenderFilters.Joint)game.EffectRegistrator.CreateEffect(typeof(IMask), typeof(IMultiTexture));
            effect.SecondTexture = cm.Load<Texture2D>("texture mask.png");
            effect.ThirdTexture = cm.Load<Texture2D>("texture border glow.png");
            effect.SecondTextureFunction = TextureFunction.Mask;
            effect.ThirdTextureFunction = TextureFunction.FrontPixel;
            return effect;
        }
    }
}
