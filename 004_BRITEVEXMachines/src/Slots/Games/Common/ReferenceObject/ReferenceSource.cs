/*
 * Pairs a scene node with a plain position field that position wrappers read and write.
 */
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.ReferenceObject
{
    public class ReferenceSource
    {
        public AbstractNode SourceSceneObject;
        public Vector2D Position;
    }
}
