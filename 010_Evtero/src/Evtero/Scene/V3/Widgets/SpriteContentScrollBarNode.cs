using Evtero.Content;
using Evtero.Renderers;
using Direction = Evtero.SceneV2.Widgets.Direction;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>
    /// A scroll bar whose slider shows a sprite taken from another renderer (a slider control's art): the node holds a
    /// sprite node with that renderer's frame sheet and frame, sized to the slider. The slider's length comes from its
    /// size strategy (FixedStrategy keeps the art's length) and it moves along its parent, the track, as the content
    /// scrolls (AbstractScrollBarNode). The node holds its own reference on the frame sheet, so the sprite outlives the
    /// control and the content manager it was loaded with.
    /// </summary>
    public class SpriteContentScrollBarNode : AbstractScrollBarNode
    {
        private readonly IScrollBarSizeStrategy _sizeStrategy;
        private readonly SpriteReferenceNode _spriteNode;

        public SpriteContentScrollBarNode(Game game, IScrollBarSizeStrategy sizeStrategy, Direction direction,
            AbstractSpriteRenderer sprite, IContentManager contentManager) : base(game, direction)
        {
            _sizeStrategy = sizeStrategy;
            ContentManager = contentManager;

            _spriteNode = new SpriteReferenceNode(game);
            var source = sprite as SpriteRenderer;
            if (source != null)
            {
                _spriteNode.SpriteRenderer.StretchMode = source.StretchMode;
                _spriteNode.SpriteRenderer.HorizontalAlignment = source.HorizontalAlignment;
                _spriteNode.SpriteRenderer.VerticalAlignment = source.VerticalAlignment;
                _spriteNode.SpriteRenderer.StretchDirection = source.StretchDirection;
            }
            _spriteNode.SpriteFrameSheetReference = sprite.SpriteFrameSheet;
            _spriteNode.SpriteRenderer.Frame = sprite.Frame;
            AddChild(_spriteNode);
        }

        /// <summary>The content manager the slider's sprite was loaded with.</summary>
        public IContentManager ContentManager { get; private set; }

        /// <summary>The node showing the slider's sprite.</summary>
        public SpriteReferenceNode SpriteNode
        {
            get { return _spriteNode; }
        }

        public override Rectangle BoundingRect
        {
            get { return base.BoundingRect; }
            set
            {
                base.BoundingRect = value;
                if (_spriteNode == null)
                    return;
                _spriteNode.BoundingRect = new Rectangle(value.Size);
                _spriteNode.SpriteRenderer.Size = value.Size;
            }
        }

        protected override float BarLength(float proportionalLength, float currentLength)
        {
            return _sizeStrategy != null ? _sizeStrategy.BarLength(proportionalLength, currentLength) : proportionalLength;
        }
    }
}
