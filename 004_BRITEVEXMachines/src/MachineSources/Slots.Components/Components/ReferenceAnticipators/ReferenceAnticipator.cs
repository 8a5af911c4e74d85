using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    public class ReferenceAnticipator
    {
        public SceneObject Anticipator;
        public Vector2D Position;
        public int Reel;
        // The game field of the reel and the anticipator (its id in the anticipation config) this one shows.
        public int GameField;
        public int AnticipatorId;
    }
}
