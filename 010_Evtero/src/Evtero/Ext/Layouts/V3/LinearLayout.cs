/*
 * A wrapper over the layout group node that fixes the axis at construction and exposes add,
 * arrange and clear. RemoveAll detaches every child with ComponentRemoveMode.None.
 */
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;

namespace Evtero.Ext.Layouts.V3
{
    public class LinearLayout : LinearLayoutGroupNode
    {
        public enum Direction
        {
            Horizontal,
            Vertical
        }

        public LinearLayout(Game game, Direction direction)
            : base(game)
        {
            // Any direction other than Vertical lays out horizontally.
            Vertical = direction == Direction.Vertical;
        }

        public void Add(AbstractNode node)
        {
            AddChild(node);
        }

        public void Layout()
        {
            Arrange();
        }

        public void RemoveAll()
        {
            RemoveAllChildren(ComponentRemoveMode.None);
        }
    }
}
