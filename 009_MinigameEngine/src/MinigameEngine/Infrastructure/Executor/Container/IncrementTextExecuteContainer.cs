/*
 * Builds a single executor that animates the number shown in text labels from a start value to an
 * end value over the action duration. Label ids come in as `elements`, and only the matches that
 * are `BaseTextLabel` are used. When no start value is configured, the counter starts from
 * whatever number the first label shows when the action begins.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    internal class IncrementTextExecuteContainer : StartEndExecuteContainer
    {
        public IncrementTextExecuteContainer() : base(ExecuteType.IncrementAction)
        {
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, 
            List<string> elements, MessageContext context)
        {
            // True when no start expression is given; then `start` stays 0 and only `end` is
            // passed on.
            var useStartValue = string.IsNullOrEmpty(StartValue);
            var start = useStartValue ? 0 : System.Convert.ToInt32(context.Eval(StartValue, null));
            var end = System.Convert.ToInt32(context.Eval(EndValue, null));

            // With an explicit start of 10 and an end of 5, no executor is yielded at all, while
            // an omitted start never takes this exit.
            if (start >= end && !useStartValue)
            {
                yield break;
            }

            var items = new List<BaseTextLabel>();
            foreach (var element in elements)
            {
                items.AddRange(scene.FindAllByUniqueId(element).OfType<BaseTextLabel>());
            }

            var incrementing = useStartValue
                ? new IncrementingDigitAction(items, end, (float)ActionDuration)
                : new IncrementingDigitAction(items, start, end, (float)ActionDuration);
            
            yield return CreateActionExecutor(incrementing, scene);
        }
    }
}
