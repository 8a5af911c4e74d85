/*
 * Checks how BoundsLayoutElementNode places itself when a rect is set through ILayoutElement.
 */
using Evtero;
using Evtero.Layouts;
using Evtero.Scene.V3.Layout;
using Xunit;

namespace Renvatra.Tests.Evtero.Layouts
{
    public class LayoutElementTests
    {
        [Fact]
        public void Setting_the_element_rect_puts_the_scaled_bounds_corner_on_it()
        {
            var node = new BoundsLayoutElementNode(null) { BoundingRect = new Rectangle(-10, -5, 40, 20) };
            node.TransformModel.Scale = new Vector2D(2, 2);
            ILayoutElement element = node.LayoutElementInterface;

            // The bounds corner (-10, -5) scaled by 2 becomes (-20, -10); putting it at (100, 50)
            // moves the node to (120, 60), and the preferred size is the given 80 by 40.
            element.ElementRect = new Rectangle(100, 50, 80, 40);

            Assert.Equal(new Size(80, 40), element.PrefferedSize);
            Assert.Equal(120f, node.TransformModel.Position.X);
            Assert.Equal(60f, node.TransformModel.Position.Y);
        }
    }
}
