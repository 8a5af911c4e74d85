/*
 * Yields one executor for an EmptyAction whose duration is the configured ActionDuration; the
 * target elements and the context are not used.
 */
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public class EmptyActionExecuteContainer : ActionExecuteContainer
    {
        public EmptyActionExecuteContainer()
            : base(ExecuteType.EmptyAction)
        {
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, List<string> elements, MessageContext context)
        {
            var action = new EmptyAction();
            // ActionDuration is cast to float to match the action's Duration.
            action.Duration = (float)ActionDuration;

            yield return CreateActionExecutor(action, scene);
        }
    }
}
