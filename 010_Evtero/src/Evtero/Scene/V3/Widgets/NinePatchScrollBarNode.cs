/*
 * A scroll bar that stretches each direct NinePatchNode child along its direction when the bar
 * length changes. Horizontal bars set the child's width and other directions set its height, with
 * the float length truncated to whole pixels. Children of other types are left untouched.
 */
using Direction = Evtero.SceneV2.Widgets.Direction;

namespace Evtero.Scene.V3.Widgets
{
    public class NinePatchScrollBarNode : AbstractScrollBarNode
    {
        public NinePatchScrollBarNode(Game game) : base(game)
        {
        }

        public NinePatchScrollBarNode(Game game, Direction direction) : base(game, direction)
        {
        }

        protected override void OnBarLengthChanged(float length)
        {
            bool isHorizontal = Direction == Direction.Horizontal;
            foreach (var child in Children)
            {
                var patch = child as NinePatchNode;
                if (patch == null)
                    continue;
                // The rect is read, edited and assigned back so that the patch's BoundingRect
                // setter runs.
                var rect = patch.BoundingRect;
                if (isHorizontal)
                    rect.Width = (int)length;
                else
                    rect.Height = (int)length;
                patch.BoundingRect = rect;
            }
        }
    }
}
