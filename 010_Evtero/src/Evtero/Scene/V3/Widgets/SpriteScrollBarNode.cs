using Evtero.SceneV2.Widgets;
using Direction = Evtero.SceneV2.Widgets.Direction;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>
    /// The V3 form of the older sprite ScrollBar: the node (with the sprites it holds) is the slider, its parent's bounds
    /// are the track (AbstractScrollBarNode); the sprites keep their own size.
    /// </summary>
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
