using System;

namespace Evtero.MVC
{
    /// <summary>
    /// How a scroll area answers touches: pressed, dragged (with the step and time), released, cancelled. Position is
    /// where the content stands (minus the content offset); the behaviour reports each new content offset in ChangePosition.
    /// </summary>
    public abstract class ScrollBehavior
    {
        public event Action<Vector2D> ChangePosition;

        // The content has come to rest: a drag released, or a scroll the table was told to make done.
        public event Action ScrollFinished;

        public abstract void SetParams(in Size scrollSize, in Size contentSize);

        public abstract void Down(Vector2D position);

        public abstract void Move(Vector2D position, float dx, float dy, float dt);

        public abstract void Up(Vector2D position, float dx, float dy, float dt);

        public abstract void Cancel();

        protected void OnChangePosition(Vector2D contentOffset)
        {
            if (ChangePosition != null)
                ChangePosition(contentOffset);
        }

        internal protected void OnScrollFinished()
        {
            if (ScrollFinished != null)
                ScrollFinished();
        }
    }
}
