/*
 * Scroll behaviour whose four overrides do nothing, so touch and sizing calls never move the
 * content; CreateStaticGrid installs it on a table.
 */
using Evtero;
using Evtero.SceneV2.Widgets;

namespace BRITEVEX.Shared.Utils
{
    public class NoScrollBehavior : ScrollBehavior
	{
        public override void Down(Vector2D position)
        {
        }

		public override void Move(Vector2D position, float dx, float dy, float dt, bool animated)
        {
        }

        public override void Up(Vector2D position, float dx, float dy, float dt)
        {
        }

        public override void SetParams(Size scrollSize, Size contentSize)
        {
        }
    }
}
