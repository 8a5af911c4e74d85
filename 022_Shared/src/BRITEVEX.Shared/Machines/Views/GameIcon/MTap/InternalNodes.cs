/*
 * Three node types that add nothing to AbstractNode beyond their distinct class, each built only
 * from a Game.
 */
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Shared.Machines.Views.GameIcon.MTap
{
    class GameIdHolder : AbstractNode
    {
        public GameIdHolder(Game game) : base(game)
        {
        }
    }
    class GameNameHolder : AbstractNode
    {
        public GameNameHolder(Game game) : base(game)
        {
        }
    }

    class LastRoomMarkerNode : AbstractNode
    {
        public LastRoomMarkerNode(Game game) : base(game)
        {
        }
    }
}
