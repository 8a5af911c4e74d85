/*
 * A color-correction node with a sprite reference child created in its constructor;
 * SetSpriteFrameSheetReference sets the sheet that child refers to.
 */
using Evtero;
using Evtero.Scene.V3;
using Evtero.Sprite;

namespace SYDENOR.Common.UI
{
    public class ColorCorrectionSpriteNode : ColorCorrectionNode
    {
        private readonly SpriteReferenceNode _spriteReferenceNode;

        public ColorCorrectionSpriteNode(Game game)
            : base(game)
        {
            // Uses the Game property already set by the base constructor.
            _spriteReferenceNode = new SpriteReferenceNode(Game);
            AddChild(_spriteReferenceNode);
        }

        public void SetSpriteFrameSheetReference(SpriteFrameSheet spriteFrameSheet)
        {
            _spriteReferenceNode.SpriteFrameSheetReference = spriteFrameSheet;
        }
    }
}
