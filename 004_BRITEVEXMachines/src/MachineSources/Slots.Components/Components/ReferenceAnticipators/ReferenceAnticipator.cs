/*
 * Data holder pairing an anticipator scene object with its position, reel, game field and id.
 */
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    public class ReferenceAnticipator
    {
        public SceneObject Anticipator;
        public Vector2D Position;
        public int Reel;
        public int GameField;
        public int AnticipatorId;
    }
}
