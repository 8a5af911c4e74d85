/*
 * Runs one scene action through an ActionActivator driven by the scene's frame pulse and reports
 * done when the action raises Done.
 */
using Evtero.Actions;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    public class ActionOnceExecute : BaseOnceExecute
    {
        private readonly AbstractAction _action;
        private readonly ActionActivator _activator;

        public ActionOnceExecute(AbstractAction action, SceneObject scene, bool isInitial)
            : base(isInitial)
        {
            _action = action;
            _activator = new ActionActivator(scene.FramePulse, action);
            // Subscribed here, so completion is reported even though StartCore only starts the
            // activator.
            _action.Done += OnDone;
        }

        protected override void StartCore()
        {
            _activator.Start();
        }

        public override void Dispose()
        {
            // Unsubscribes before stopping the activator, so stopping cannot report a late
            // completion.
            _action.Done -= OnDone;
            _activator.Stop();
            base.Dispose();
        }
    }
}
