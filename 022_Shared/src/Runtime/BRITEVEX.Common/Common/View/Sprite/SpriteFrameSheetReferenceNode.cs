/*
 * A sprite renderer node whose frame sheet is set from outside. When no size is given, it sizes
 * itself from its parent. On initialization, a zero bounding size takes the parent's size, and a
 * zero renderer size takes the bounding size.
 */
using Evtero;
using Evtero.Renderers;
using Evtero.Scene.Common;
using Evtero.Scene.V3;
using Evtero.Sprite;

namespace SYDENOR.Common.View.Sprite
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

        public SpriteRenderer NormalSpriteRenderer => SpriteRenderer;

        /// <summary>
        /// Order matters: the bounding rect is filled before it is copied to the renderer, and both
        /// happen before base initialization. Stretch mode is forced every time.
        /// </summary>
        protected override void OnInitialize()
        {
            if (BoundingRect.Size.IsValueZero && Parent != null)
                BoundingRect = new Rectangle(BoundingRect.Position(), Parent.BoundingRect.Size);

            if (SpriteRenderer.Size.IsValueZero)
                SpriteRenderer.Size = BoundingRect.Size;

            NormalSpriteRenderer.StretchMode = StretchMode.Stretch;

            base.OnInitialize();
        }
    }
}
