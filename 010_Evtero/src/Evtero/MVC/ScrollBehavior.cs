/*
 * Base for scroll input handlers: subclasses receive sizes and pointer down, move, up and cancel
 * calls, and report the new content offset and the end of a scroll through events.
 */
using System;

namespace Evtero.MVC
{
    public abstract class ScrollBehavior
    {
        public event Action<Vector2D> ChangePosition;

        public event Action ScrollFinished;

        public abstract void SetParams(in Size scrollSize, in Size contentSize);

        public abstract void Down(Vector2D position);

        public abstract void Move(Vector2D position, float dx, float dy, float dt);

        public abstract void Up(Vector2D position, float dx, float dy, float dt);

        public abstract void Cancel();

        /// <summary>
        /// Raises ChangePosition only when there is a subscriber.
        /// </summary>
        protected void OnChangePosition(Vector2D contentOffset)
        {
            if (ChangePosition != null)
                ChangePosition(contentOffset);
        }

        /// <summary>
        /// Being internal protected, it can also be raised from elsewhere in this assembly, not
        /// just by subclasses.
        /// </summary>
        internal protected void OnScrollFinished()
        {
            if (ScrollFinished != null)
                ScrollFinished();
        }
    }
}
