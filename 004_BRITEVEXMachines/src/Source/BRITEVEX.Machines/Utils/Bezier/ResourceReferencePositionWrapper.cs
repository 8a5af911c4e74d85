/*
 * Lets move actions animate a ReferenceSource: Position reads and writes the source's Position
 * field, and this wrapper never touches the source's scene node.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.ReferenceObject;

namespace BRITEVEX.Machines.Utils.Bezier
{
    class ResourceReferencePositionWrapper : IResourcePositionWrapper
    {
        private readonly ReferenceSource _source;

        public ResourceReferencePositionWrapper(ReferenceSource source)
        {
            _source = source;
        }

        public Vector2D Position
        {
            get { return _source.Position; }
            set { _source.Position = value; }
        }
    }
}
