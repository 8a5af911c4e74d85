/*
 * Base for art-engine steps that run an interval action frame by frame. Exec asks the subclass for
 * an action, starts it, and steps it on each FramePulsate tick until it reports done, then removes
 * the step from context.Executing and calls the context's end callback. Handlers still subscribed
 * are tracked so Dispose can detach them.
 */
using System;
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public abstract class BaseActionExec : BaseExec
    {
        /// <summary>
        /// Frame handlers of actions not yet done; Dispose uses this list to unsubscribe them.
        /// </summary>
        private readonly List<Action<float>> _running = new List<Action<float>>();

        protected BaseActionExec(ResourceManager resourceManager = null, IFramePulse pulse = null)
            : base(resourceManager)
        {
            Pulse = pulse;
        }

        /// <summary>
        /// Subclasses return the action to run; null means nothing to animate and finishes at once.
        /// </summary>
        protected abstract Evtero.Actions.AbstractIntervalAction CreateAction(AnimationContext context);

        public override void Exec(AnimationContext context)
        {
            base.Exec(context);
            // The end callback is captured before the action is built so the callback present at
            // start is the one invoked, even if it finishes many frames later.
            var ended = context.Ended;
            var action = CreateAction(context);
            if (action == null)
            {
                Finish(context, ended);
                return;
            }

            if (Pulse == null)
                throw new ArtEngineException($"{GetType().Name}: no frame pulse to run its action on");

            // Declared as null first so the lambda can refer to itself when unsubscribing.
            Action<float> onFrame = null;
            onFrame = elapsed =>
            {
                action.Step(elapsed);
                if (!action.IsDone)
                    return;
                Pulse.FramePulsate -= onFrame;
                _running.Remove(onFrame);
                Finish(context, ended);
            };
            _running.Add(onFrame);
            // Begin runs before subscribing, so the first Step always follows Begin.
            action.Begin();
            Pulse.FramePulsate += onFrame;
        }

        private void Finish(AnimationContext context, Action ended)
        {
            context.Executing.Remove(this);
            ended();
        }

        /// <summary>
        /// Detaches any still-running actions; their end callbacks are then never called.
        /// </summary>
        public override void Dispose()
        {
            foreach (var onFrame in _running)
                Pulse.FramePulsate -= onFrame;
            _running.Clear();
            base.Dispose();
        }
    }
}
