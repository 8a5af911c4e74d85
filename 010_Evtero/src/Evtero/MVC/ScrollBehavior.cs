namespace Evtero.MVC
{
    /// <summary>How a scroll area answers touches: pressed, dragged (with the step and time), released, cancelled.</summary>
    public abstract class ScrollBehavior
    {
        public abstract void SetParams(in Size scrollSize, in Size contentSize);

        public abstract void Down(Vector2D position);

        public abstract void Move(Vector2D position, float dx, float dy, float dt);

        public abstract void Up(Vector2D position, float dx, float dy, float dt);

        public abstract void Cancel();
    }
}
