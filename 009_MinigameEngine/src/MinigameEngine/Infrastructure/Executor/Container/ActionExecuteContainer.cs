/*
 * Base for containers that run scene actions. It reads an optional duration next to the element id
 * and wraps built actions in executors that carry the container's IsInitial flag.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public abstract class ActionExecuteContainer : ElementExecuteContainer
    {
        protected double ActionDuration;

        protected ActionExecuteContainer(ExecuteType type)
            : base(type)
        {
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            // A missing duration attribute gives 0.
            ActionDuration = element.GetAttributeAsDouble("duration", 0);
        }

        protected IOnceExecute CreateActionExecutor(AbstractAction action, SceneObject scene)
        {
            return new ActionOnceExecute(action, scene, IsInitial);
        }
    }
}
