/*
 * Adds an elementId attribute to what Load reads. When executors are requested, it evaluates that
 * attribute in the message context and turns the result into a list of element ids for the
 * subclass.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public abstract class ElementExecuteContainer : BaseExecuteContainer
    {
        public string ElementId;

        protected ElementExecuteContainer(ExecuteType type)
            : base(type)
        {
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            ElementId = element.GetAttributeAsString("elementId");
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, MessageContext context)
        {
            // A missing or empty elementId gives an empty list without any evaluation. Otherwise
            // each evaluated item becomes text through ToString, so one expression can name
            // several elements.
            var elements = string.IsNullOrEmpty(ElementId)
                ? new List<string>()
                : context.EvalAsEnumerable<object>(ElementId).Select(x => x.ToString()).ToList();
            return GetExecutorCore(scene, elements, context);
        }

        protected abstract IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, List<string> elements, MessageContext context);
    }
}
