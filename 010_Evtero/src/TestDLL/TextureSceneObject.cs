/*
 * A scene object that draws one texture through a TextureRenderer and carries a TextureModel for
 * effects. The texture comes from content loaded by TextureName or from a producer assigned
 * through the indexer, which can also feed the model's second texture. Each Update recalculates
 * the world models only when something is dirty and passes the parent's custom models on with this
 * TextureModel added. It then updates in order and clears the dirty flags. DrawSelf hands the
 * world position, origin, world matrix, world color and size to the renderer.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Scene
{
    public class TextureSceneObject : SceneObject, IContentConsumer
    {
        static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<TextureSceneObject>();

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override void RegisterProperties(PropertyMap map)
        {
            // Most entries reach into _textureRenderer or _textureModel, which only the
            // constructor with arguments creates.
            map.Register<TextureSceneObject, string>("TextureName", (o, v) => o.TextureName = v, o => o.TextureName, null);
            map.Register<TextureSceneObject, DimensionSource>("DimensionSource",
                (o, v) => o._textureRenderer.DimensionSource = v,
                o => o._textureRenderer.DimensionSource,
                DimensionSource.Frame);
            map.Register<TextureSceneObject, DimensionSourceScale>("DimensionSourceScale",
                (o, v) => o._textureRenderer.DimensionSourceScale = v,
                o => o._textureRenderer.DimensionSourceScale,
                DimensionSourceScale.Both);
            map.Register<TextureSceneObject, Vector2D>("Offset",
                (o, v) => o._textureRenderer.SourceOffset = v,
                o => o._textureRenderer.SourceOffset,
                default(Vector2D));
            map.Register<TextureSceneObject, Size>("SourceDimension",
                (o, v) => o._textureRenderer.SourceDimension = v,
                o => o._textureRenderer.SourceDimension,
                default(Size));
            map.Register<TextureSceneObject, bool>("DimensionFromSize",
                (o, v) => o.TextureDimensionFromSize = v,
                o => o.TextureDimensionFromSize,
                false);
            map.Register<TextureSceneObject, int>("BlurRadius",
                (o, v) => o._textureModel.BlurRadius = v,
                o => o._textureModel.BlurRadius,
                0);
            map.Register<TextureSceneObject, BlurMode>("BlurMode",
                (o, v) => o._textureModel.BlurMode = v,
                o => o._textureModel.BlurMode,
                BlurMode.Vertical);
            base.RegisterProperties(map);
        }

        /// <summary>
        /// Reused across frames and refilled on every Update.
        /// </summary>
        readonly private ModelCollection _customModels;
        readonly private TextureModel _textureModel;
        readonly private TextureRenderer _textureRenderer;

        private IContentProducer<Texture2D> _producer;

        #region Constructors

        public TextureSceneObject()
        {
        }

        public TextureSceneObject(
            Game game,
            Content.IContentManager manager,
            String textureName = null)
            : base(game, manager)
        {
            TextureName = textureName;
            _textureRenderer = new TextureRenderer();
            _textureModel = new TextureModel();
            _customModels = new ModelCollection();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set-only: index 0 feeds the main texture and index 1 the model's second texture. The
        /// producer's current content is used at once, and ContentReady replaces it later. A value
        /// that is not an IContentProducer&lt;Texture2D&gt;, or any other index, wires nothing.
        /// </summary>
        public IContentProducer this[int index]
        {
            set
            {
                _producer = value as IContentProducer<Texture2D>;
                if (_producer != null)
                {
                    switch (index)
                    {
                        case 0: //texture
                            _textureRenderer.Texture = _producer.Content;
                            _producer.ContentReady += obj => _textureRenderer.Texture = obj;
                            break;
                        case 1: //secondary texture
                            _textureModel.SecondTexture = _producer.Content;
                            _producer.ContentReady += obj => _textureModel.SecondTexture = obj;
                            break;
                    }
                }
            }
        }

        public TextureModel TextureModel
        {
            get { return _textureModel; }
        }

        public String TextureName { get; set; }

        public bool TextureDimensionFromSize { get; set; }

        public TextureRenderer TextureRenderer
        {
            get { return _textureRenderer; }
        }

        #endregion

        protected override void LoadComponentGfxContent()
        {
            if (!string.IsNullOrEmpty(TextureName))
            {
                // A non-empty TextureName loads the texture before the base class loads,
                // overwriting any texture a producer set earlier.
                _textureRenderer.Texture = ContentManager.Load<Texture2D>(TextureName, null);
            }
            base.LoadComponentGfxContent();
        }

        public override void Update(GameTime time,
            SceneObjectModel pSceneModel,
            ImageAdjustModel pImageModel,
            ModelCollection pCustomModels)
        {
            #region UpdateModel

            // Model is recalculated when either it or the parent model has dirty bits; the image
            // model is handled the same way with its boolean flags.
            if ((pSceneModel.Dirty | Model.Dirty) != SceneObjectModel.DirtyFlags.None)
                Model.CalculateWorldParams(pSceneModel);
            if ((pImageModel.Dirty | ImageModel.Dirty) != false)
                ImageModel.CalculateWorldParams(pImageModel);

            // The parent's models are copied into this object's own collection and the
            // TextureModel entry is set there, so the parent's collection object is not modified;
            // processedCustomModels then refers to the combined set.
            _customModels.Clear();
            _customModels.CopyFrom(pCustomModels);
            _customModels.SetEffectModel(ModelCollection.EffectModel.TextureModel, _textureModel);
            processedCustomModels = _customModels;

            // Updates run while this object's dirty flags are still set; because
            // CalculateWorldParams ORs a parent's flags into its own, a child given this Model as
            // its parent picks up these changes.
            UpdateInOrder(time);

            // Flags are cleared only after all updates, so the next frame recalculates only for
            // new changes.
            Model.Dirty = SceneObjectModel.DirtyFlags.None;
            ImageModel.Dirty = false;

            #endregion
        }

        protected override bool DrawSelf(GameTime time, Graphics.SpriteBatchManager manager)
        {
            // With TextureDimensionFromSize, the source dimension follows the model size on every
            // draw, overriding any SourceDimension set through the property map.
            if (TextureDimensionFromSize)
                _textureRenderer.SourceDimension = Model.size;
            // Returns whatever the renderer's Draw reports.
            return _textureRenderer.Draw(Model.worldPosition, Model.origin, Model.worldTransform,
                Model.worldColor,  Model.size, manager);
        }
    }
}
