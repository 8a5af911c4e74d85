/*
 * Scene node that draws a sprite frame sheet assigned at runtime. Before base initialization, a
 * zero bounding size is replaced by the parent's size, a zero renderer size by the bounding size,
 * and stretching is set to uniform.
 */
using Evtero;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Sprite;

namespace BRITEVEX.FeatureMachineCommon.Common.View
{
    public class SpriteFrameSheetReferenceNode : SpriteRendererNode
    {
        public SpriteFrameSheetReferenceNode(Game game) : base(game, new SpriteRenderer())
        {
        }

        public void SetSpriteFrameSheet(SpriteFrameSheet frameSheet)
        {
            SpriteRenderer.SpriteFrameSheet = frameSheet;
        }

        public SpriteRenderer NormalSpriteRenderer => (SpriteRenderer) SpriteRenderer;

        protected override void OnInitialize()
        {
            Evtero.Size boundingSize = RectangleExtension.Size(ref BoundingRect);
            if (Evtero.Size.IsValueZero(ref boundingSize) && Parent != null)
            {
                // Only the size is taken from the parent and the position is kept, e.g. a
                // zero-size node at (10,20) under a 300x200 parent becomes a 300x200 rectangle at
                // (10,20).
                BoundingRect = new Rectangle(RectangleExtension.Position(ref BoundingRect), RectangleExtension.Size(ref Parent.BoundingRect));
            }

            if (Evtero.Size.IsValueZero(ref SpriteRenderer.Size))
            {
                SpriteRenderer.Size = RectangleExtension.Size(ref BoundingRect);
            }

            NormalSpriteRenderer.StretchMode = StretchMode.Uniform;
            
            base.OnInitialize();
        }
    }
}
