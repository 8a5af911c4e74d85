/*
 * A scroll bar that only adds constructors, passing the game and an optional direction to the
 * base.
 */
using Direction = Evtero.SceneV2.Widgets.Direction;

namespace Evtero.Scene.V3.Widgets
{
    public class SpriteScrollBarNode : AbstractScrollBarNode
    {
        public SpriteScrollBarNode(Game game) : base(game)
        {
        }

        public SpriteScrollBarNode(Game game, Direction direction) : base(game, direction)
        {
        }
    }
}
