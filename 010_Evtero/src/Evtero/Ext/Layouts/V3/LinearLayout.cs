using Evtero.Components;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Layout;

namespace Evtero.Ext.Layouts.V3
{
    /// <summary>
    /// A row (or column) of nodes laid out one after another in the order added: the V3 form of the older scene's
    /// LinearLayout. Add puts a node at the end, Layout places them (a linear layout group's arrangement, which also
    /// runs on every update) and makes the layout's bounds the row's size, RemoveAll takes them all out as they
    /// stand (pooled items are reused by their owners).
    /// </summary>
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
