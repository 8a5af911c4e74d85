/*
 * Lets move actions drive a scene node: reading and writing Position goes straight to the node's
 * transform model position, so each value set moves the node.
 */
using Evtero;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Utils.Bezier
{
    class NodePositionWrapper : IResourcePositionWrapper
    {
        private readonly AbstractNode _node;

        public NodePositionWrapper(AbstractNode node)
        {
            _node = node;
        }

        public Vector2D Position
        {
            get { return _node.TransformModel.Position; }
            set { _node.TransformModel.Position = value; }
        }
    }
}
