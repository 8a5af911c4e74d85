/*
 * Draws a scroll bar with one SpriteReferenceNode child that takes the frame sheet and frame from
 * a given sprite. When that sprite is a SpriteRenderer, the child also copies its stretch and
 * alignment settings. Setting the bar's bounding rect resizes the child and its renderer to match
 * at local origin. Bar length is delegated to an optional size strategy.
 */
using Evtero.Content;
using Evtero.Renderers;
using Direction = Evtero.SceneV2.Widgets.Direction;

namespace Evtero.Scene.V3.Widgets
{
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
            // Only a SpriteRenderer supplies stretch and alignment settings; other renderers pass
            // on just their sheet and frame.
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

        public IContentManager ContentManager { get; private set; }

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
                // _spriteNode stays null until this constructor assigns it, so any earlier call to
                // this setter updates only the base.
                if (_spriteNode == null)
                    return;
                // The child sits at local origin, with its node bounds and renderer size both
                // taken from the bar's size.
                _spriteNode.BoundingRect = new Rectangle(value.Size);
                _spriteNode.SpriteRenderer.Size = value.Size;
            }
        }

        protected override float BarLength(float proportionalLength, float currentLength)
        {
            // With no strategy the bar uses its proportional length.
            return _sizeStrategy != null ? _sizeStrategy.BarLength(proportionalLength, currentLength) : proportionalLength;
        }
    }
}
