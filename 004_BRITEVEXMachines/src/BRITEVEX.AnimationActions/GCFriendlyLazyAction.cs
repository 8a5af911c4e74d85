/*
 * Wraps an action that a factory builds only when Begin runs and that is dropped once it completes
 * or End is called, so the inner action exists only while it runs. Update passes lastupdatetime on
 * to the inner Step. A null factory result counts as finished at once.
 */
using System;

namespace BRITEVEX.AnimationActions
{
    public class GCFriendlyLazyAction : AbstractIntervalAction
    {
        private readonly Func<AbstractIntervalAction> _factory;
        private AbstractIntervalAction _action;

        public GCFriendlyLazyAction(Func<AbstractIntervalAction> factory)
        {
            _factory = factory;
            Duration = -1;
        }

        public override void Begin()
        {
            base.Begin();
            _action = _factory();
            if (_action != null)
                _action.Begin();
        }

        public override void End()
        {
            // Only an inner action that is still running gets End here; one that completed in
            // Update has already been released.
            if (_action != null)
                _action.End();
            _action = null;
            base.End();
        }

        protected override void Update(float elapsedtime, float lastupdatetime)
        {
            if (_action == null)
                return;
            _action.Step(lastupdatetime);
            if (_action.IsDone)
                _action = null;
        }

        protected override bool Finished()
        {
            return _action == null;
        }
    }
}
