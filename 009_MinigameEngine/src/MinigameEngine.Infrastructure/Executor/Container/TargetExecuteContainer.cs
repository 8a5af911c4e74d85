/*
 * Base for element actions that work relative to a target object. Load adds the "targetId"
 * attribute, and GetExecutorCore wraps the action a subclass builds for each element in a
 * SimpleActionOnceExecute, in element order.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using Evtero;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public abstract class TargetExecuteContainer : ElementExecuteContainer
    {
        public string TargetId;

        protected TargetExecuteContainer(ExecuteType type)
            : base(type)
        {
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);

            TargetId = element.GetAttributeAsString("targetId");
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, List<string> elements, MessageContext context)
        {
            // Only the first execute takes IsInitial; for elements [a, b, c] with IsInitial true,
            // the flags are true, false, false.
            var isInitial = IsInitial;
            foreach (var element in elements)
            {
                yield return new SimpleActionOnceExecute(GetAction(scene, element, TargetId, context), isInitial);
                isInitial = false;
            }
        }

        /// <summary>
        /// targetId arrives unevaluated, so each subclass evaluates it against the context itself.
        /// </summary>
        protected abstract Action GetAction(SceneObject scene, string element, string targetId, MessageContext context);
    }
}
