/*
 * Runs an action supplied at runtime by the message instead of one configured in XML. Load stores
 * the "name" attribute, and GetExecutorCore looks that name up in the message's DynamicActions
 * map.
 */
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    class DynamicExecuteContainer : BaseExecuteContainer
    {
        protected string ActionName;

        public DynamicExecuteContainer()
            : base(ExecuteType.DynamicAction)
        {
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, MessageContext context)
        {
            // With no map or no entry for the name, the iterator yields nothing, so this container
            // adds no execute.
            if (context.Message.DynamicActions != null && context.Message.DynamicActions.ContainsKey(ActionName))
            {
                var action = context.Message.DynamicActions[ActionName];

                // The action runs against the whole scene rather than a chosen element.
                yield return new ActionOnceExecute(action, scene, this.IsInitial);
            }
        }

        public override void Load(XmlNode element)
        {
            ActionName = element.GetAttributeAsString("name");
        }
    }
}
