/*
 * A container node that exposes its inherited LayoutElement through the ILayoutElement interface,
 * so layout code can arrange it.
 */
namespace Evtero.Scene.V3.Layout
{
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
