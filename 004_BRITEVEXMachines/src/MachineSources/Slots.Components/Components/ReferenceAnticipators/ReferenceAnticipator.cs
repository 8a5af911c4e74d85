using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    internal class ReferenceAnticipator
    {
        public SceneObject Anticipator;
        public Vector2D Position;
        public int Reel;
    }
}
