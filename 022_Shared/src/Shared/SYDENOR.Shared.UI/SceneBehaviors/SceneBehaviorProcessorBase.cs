/*
 * Attaches scene behaviors to targets. The behavior is resolved from the injected resolver and
 * passed to the target's setup hook if it has one. It is then attached through the target's typed
 * interface when present, otherwise through its general one.
 */
using System;
using Evtero.Components;

namespace SYDENOR.Common.UI
{
    public class SceneBehaviorProcessorBase : ISceneBehaviorProcessor
    {
        private readonly ISceneBehaviorResolver _resolver;

        protected SceneBehaviorProcessorBase(ISceneBehaviorResolver resolver)
        {
            _resolver = resolver;
        }

        public virtual TSceneBehavior AttachBehavior<TSceneBehavior>(ISceneBehaviorTarget target)
            where TSceneBehavior : ISceneBehavior
        {
            TSceneBehavior behavior;
            // The throwing form of TryAttachBehavior; it fails when the target reports the
            // behavior unsupported.
            if (TryAttachBehavior(target, out behavior))
                return behavior;

            throw new InvalidOperationException($"Behavior [{typeof(TSceneBehavior)}] for [{target.GetType()}] is not supported");
        }

        public virtual bool TryAttachBehavior<TSceneBehavior>(ISceneBehaviorTarget target, out TSceneBehavior behavior)
            where TSceneBehavior : ISceneBehavior
        {
            if (target.IsBehaviorSupported<TSceneBehavior>())
            {
                // Setup runs before attach; PopupV3, for example, wires the behavior's Activate to
                // its Opened event here.
                behavior = _resolver.Resolve<TSceneBehavior>();
                (target as ISceneBehaviorSetup<TSceneBehavior>)?.SetupBehavior(behavior);

                if (target is ISceneBehaviorTarget<TSceneBehavior>)
                    (target as ISceneBehaviorTarget<TSceneBehavior>).AttachBehavior(behavior);
                else
                    target.AttachBehavior(behavior);

                return true;
            }

            behavior = default(TSceneBehavior);
            return false;
        }

        public bool TryAttachBehavior<TSceneBehavior>(ISceneBehaviorTarget<TSceneBehavior> target, out TSceneBehavior behavior)
            where TSceneBehavior : ISceneBehavior
        {
            // The cast selects the general overload; without it this call would bind to itself and
            // recurse.
            return TryAttachBehavior((ISceneBehaviorTarget)target, out behavior);
        }
    }
}
