/*
 * A render-target scene object that blurs what it renders and draws the blurred texture instead of
 * the plain one. Its properties are exposed by name through a property map shared by all
 * instances, with the blur sizes forwarded to the BlurRenderer. Graphics loading sizes and
 * initializes the blur on the game's window context; each frame Render feeds the target's Content
 * into the blur, and Draw puts the blur output on screen with the model's world transform and
 * color.
 */
using Evtero.Content;
using Evtero.Graphics;

namespace Evtero.Scene
{
    public class BlurSceneObject : RenderTargetSceneObject
    {
        private static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<BlurSceneObject>();
        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }
        protected override void RegisterProperties(PropertyMap map)
        {
            map.Register<BlurSceneObject, float>(
                "BlurWidth",
                (o, v) => o._blur.BlurWidth = v,
                o => o._blur.BlurWidth);
            map.Register<BlurSceneObject, float>(
                "BlurHeight",
                (o, v) => o._blur.BlurHeight = v,
                o => o._blur.BlurHeight);
            map.Register<BlurSceneObject, DimensionSource>(
                "DimensionSource",
                (o, v) => o.DimensionSource = v,
                o => o.DimensionSource);
            map.Register<BlurSceneObject, DimensionSourceScale>(
                "DimensionSourceScale",
                (o, v) => o.DimensionSourceScale = v,
                o => o.DimensionSourceScale);
            base.RegisterProperties(map);
        }

        private readonly TextureRenderer _textureRenderer;
        private readonly BlurRenderer _blur;

        public DimensionSource DimensionSource;
        public DimensionSourceScale DimensionSourceScale;

        public BlurSceneObject() {}

        public BlurSceneObject(Game game, IContentManager manager)
            : base(game, manager)
        {
            Premultiplied = true;
            _blur = new BlurRenderer(game.RenderSupport, game.GraphicsDevice);
            _textureRenderer = new TextureRenderer();
        }

        public BlurRenderer BlurRenderer { get { return _blur; } }

        protected override void LoadComponentGfxContent()
        {
            //Marshal initializing to the window context for proper texture initialization
            ContextMarshaller.Marshal(Game, () =>
            {
                // The blur target takes this object's Width and Height at load time; this class
                // sets it nowhere else, so later size changes reach it only on the next content
                // load.
                _blur.BlurTargetSize = new Size(Width, Height);
                _blur.Premultiplied = Premultiplied;
                _blur.Initialize();
            });

            base.LoadComponentGfxContent();
        }

        protected override void UnloadComponentGfxContent()
        {            
            _blur.Deinitialize();

            base.UnloadComponentGfxContent();
        }
        
        public override void Render(GameTime time)
        {
            // Runs before the blur so Content holds this frame's render when it becomes the blur
            // input.
            base.Render(time);

            _blur.InputTexture = Content;
            _blur.Render();
        }

        public override void Draw(GameTime time, SpriteBatchManager batcher)
        {
            // States pushed here are popped after the draw, keeping the pair balanced around the
            // texture renderer.
            batcher.PushStates(Effect, BlendState, SamplerState, RasterizeState, StencilState);
            _textureRenderer.DimensionSource = DimensionSource;
            _textureRenderer.DimensionSourceScale = DimensionSourceScale;
            // The blurred output, not Content, is what gets drawn.
            _textureRenderer.Texture = _blur.OutputTexture;
            _textureRenderer.Draw(Model.worldPosition, Model.origin, Model.worldTransform, Model.worldColor, Model.Size, batcher);
            batcher.PopStates();            
        }
    }
}
