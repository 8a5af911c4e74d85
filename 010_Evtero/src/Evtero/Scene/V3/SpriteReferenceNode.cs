/*
 * Sprite node that creates its own SpriteRenderer and manages the renderer's frame sheet by
 * reference count. Assigning a sheet adds a reference to the new sheet before releasing the old
 * one. Disposing the node assigns null, which releases whatever sheet is held. A new sheet can
 * also set an empty bounding rectangle from its first frame, and a zero renderer size from the
 * bounding rectangle.
 */
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    public class SpriteReferenceNode : SpriteRendererNode
    {
        public SpriteReferenceNode(Game game) : base(game, new SpriteRenderer())
        {
        }

        public SpriteRenderer NormalSpriteRenderer
        {
            get { return SpriteRenderer; }
        }

        public SpriteFrameSheet SpriteFrameSheetReference
        {
            get { return SpriteRenderer.SpriteFrameSheet; }
            set
            {
                var old = SpriteRenderer.SpriteFrameSheet;
                // Assigning the sheet already held returns here, so its reference count is left
                // unchanged.
                if (old == value)
                    return;
                if (value != null)
                    value.AddReference();
                SpriteRenderer.SpriteFrameSheet = value;
                if (old != null)
                    old.Release();
                // Example: a first frame of 64x32 with a 0x0 bounding rectangle gives the
                // rectangle (0,0,64,32), and a zero renderer size then becomes 64x32.
                if (value != null && value.FrameCount > 0 && BoundingRect.Width == 0 && BoundingRect.Height == 0)
                    BoundingRect = new Rectangle(0, 0, value[0].Width, value[0].Height);
                if (SpriteRenderer.Size.IsZero)
                    SpriteRenderer.Size = new Size(BoundingRect.Width, BoundingRect.Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                SpriteFrameSheetReference = null;
            base.Dispose(disposing);
        }
    }
}
