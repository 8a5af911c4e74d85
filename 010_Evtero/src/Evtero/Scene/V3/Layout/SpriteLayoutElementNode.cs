/*
 * A sprite node that exposes its inherited LayoutElement through ILayoutElement, so layout groups
 * can arrange it.
 */
namespace Evtero.Scene.V3.Layout
{
    public class SpriteLayoutElementNode : SpriteNode
    {
        public SpriteLayoutElementNode(Game game) : base(game)
        {
        }

        public Evtero.Layouts.ILayoutElement LayoutElementInterface
        {
            get { return LayoutElement; }
        }
    }
}
