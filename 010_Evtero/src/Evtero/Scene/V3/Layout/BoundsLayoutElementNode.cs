namespace Evtero.Scene.V3.Layout
{
    /// <summary>A container that takes part in a layout with the size of its BoundingRect.</summary>
    public class BoundsLayoutElementNode : ContainerNode
    {
        public BoundsLayoutElementNode(Game game) : base(game)
        {
        }

        public Evtero.Layouts.ILayoutElement LayoutElementInterface
        {
            get { return LayoutElement; }
        }
    }
}
