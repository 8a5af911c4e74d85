/*
 * Drag-driven scroll behavior that turns pointer movement into a content offset clamped to the
 * scrollable range and reports it through ScrollBehavior events. SetParams must come first, since
 * clamping uses the stored view and content sizes; until then it uses the fields' default values.
 */
namespace Evtero.MVC
{
    public class DragScrollBehavior : ScrollBehavior
    {
        private Size _scrollSize;
        private Size _contentSize;

        public override void SetParams(in Size scrollSize, in Size contentSize)
        {
            _scrollSize = scrollSize;
            _contentSize = contentSize;
        }

        public override void Down(Vector2D position)
        {
        }

        public override void Move(Vector2D position, float dx, float dy, float dt)
        {
            // The new offset is the negation of position plus delta, e.g. position (-100, 0) with
            // dx 20 gives x = 80 before clamping.
            OnChangePosition(Clamp(new Vector2D(-position.X - dx, -position.Y - dy)));
        }

        public override void Up(Vector2D position, float dx, float dy, float dt)
        {
            // Releasing applies the final movement first, so listeners see the last position
            // before ScrollFinished.
            Move(position, dx, dy, dt);
            OnScrollFinished();
        }

        public override void Cancel()
        {
        }

        private Vector2D Clamp(Vector2D offset)
        {
            // With content 500 wide in a 200-wide view the largest offset is 300, so -10 clamps to
            // 0 and 350 to 300; content smaller than the view pins the offset at 0.
            float maxX = System.Math.Max(0, _contentSize.Width - _scrollSize.Width);
            float maxY = System.Math.Max(0, _contentSize.Height - _scrollSize.Height);
            return new Vector2D(System.Math.Min(maxX, System.Math.Max(0, offset.X)), System.Math.Min(maxY, System.Math.Max(0, offset.Y)));
        }
    }
}
