namespace Evtero.Scene.V3.Layout
{
    /// <summary>A sprite that takes part in a layout with the size of its BoundingRect.</summary>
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
