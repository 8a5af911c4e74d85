/*
 * Shows a blurred copy of a sprite texture, stretched to its parent's size. On initialization it
 * builds three children. A sprite node is sized to the parent. A blur node renders at half that
 * size, with the configured radius and multiplier on both axes. A texture renderer displays each
 * blurred result that the blur node reports through TextureReady. UpdateSprite wraps the incoming
 * texture in a new frame sheet. Once the blur node exists, it also feeds that texture to the blur
 * renderer and marks it dirty.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Sprite;

namespace SYDENOR.Common.UI.Controls.Blur
{
    public class BlurReferenceNode : ContainerNode
    {
        private readonly BlurParameters _blurParameters;
        private readonly SpriteReferenceNode _spriteReferenceNode;
        private BlurNode _blurNode;

        public BlurReferenceNode(Game game, BlurParameters blurParameters, int capacity = 0) : base(game, capacity)
        {
            _blurParameters = blurParameters;
            _spriteReferenceNode = new SpriteReferenceNode(Game);
        }

        /// <summary>
        /// Before OnInitialize has run, only the sprite reference is updated. The blur renderer
        /// gets its texture only from this method, so nothing is blurred until UpdateSprite is
        /// called after initialization.
        /// </summary>
        public void UpdateSprite(SpriteFrameSheet sprite)
        {
            var newSprite = SpriteFrameSheet.Create(sprite.Texture);
            _spriteReferenceNode.SpriteFrameSheetReference = newSprite;

            if (_blurNode == null)
            {
                return;
            }

            _blurNode.Renderer.Texture = _spriteReferenceNode.NormalSpriteRenderer.SpriteFrameSheet.Texture;
            _blurNode.Renderer.Dirty = true;
        }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Reads Parent, so the node must be added under a parent before it initializes.
            // Integer division halves odd sizes downward: 301x201 gives 150x100 for the blur pass.
            var fullSizeRect = new Size(Parent.BoundingRect.Width, Parent.BoundingRect.Height);
            var halfSizeRect = new Size(Parent.BoundingRect.Width / 2, Parent.BoundingRect.Height / 2);
            
            _spriteReferenceNode.SpriteRenderer.Size = fullSizeRect;
            _spriteReferenceNode.NormalSpriteRenderer.StretchMode = StretchMode.Stretch;
            
            
            _blurNode = new BlurNode(Game);
            _blurNode.Renderer.Size = halfSizeRect;
            _blurNode.Renderer.HorizontalRadius = _blurParameters.BlurRadius;
            _blurNode.Renderer.VerticalRadius = _blurParameters.BlurRadius;
            _blurNode.Renderer.HorizontalMultiplier = _blurParameters.BlurMultiplier;
            _blurNode.Renderer.VerticalMultiplier = _blurParameters.BlurMultiplier;
            _blurNode.Renderer.Mode = RenderTargetRendererMode.TextureUpdate;
            
            var textureRendererNode = new TextureRendererNode(Game);
            textureRendererNode.TextureRenderer.Size = fullSizeRect;
            textureRendererNode.TextureRenderer.HorizontalAlignment = HAlignment.Center;
            textureRendererNode.TextureRenderer.VerticalAlignment = VAlignment.Center;
            textureRendererNode.TextureRenderer.StretchMode = StretchMode.Expand;

            _blurNode.Renderer.TextureReady += (Texture2D t) =>
            {
                textureRendererNode.TextureRenderer.Texture = t;
            };
            
            AddChild(_spriteReferenceNode);
            AddChild(_blurNode);
            AddChild(textureRendererNode);
        }

        protected override void OnDeinitialize()
        {
            _spriteReferenceNode.SpriteFrameSheetReference = null;
            base.OnDeinitialize();
        }
    }
}
