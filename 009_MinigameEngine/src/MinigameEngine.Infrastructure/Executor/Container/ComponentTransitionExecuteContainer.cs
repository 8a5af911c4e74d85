/*
 * Builds executes that fire a named transition on elements' state machines and set reflected
 * properties on them. Load reads the transition id and property children. GetExecutorCore pairs
 * the element at each index with the value at the same index of each evaluated list. Transition
 * executes come before property changes, and two or more results are wrapped in one group that
 * waits for all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using Evtero;
using Evtero.Scene;
using Evtero.States;
using Evtero.Visual;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    class ComponentTransitionExecuteContainer : ElementExecuteContainer
    {
        /// <summary>
        /// Expression evaluated per call into transition ids, matched to target elements by
        /// position.
        /// </summary>
        public string TransitionId;

        public Dictionary<string, ComponentProperty> Properties { get; private set; }

        public ComponentTransitionExecuteContainer()
            : base(ExecuteType.ComponentTransition)
        {
            this.Properties = new Dictionary<string, ComponentProperty>();
        }

        public override void Load(XmlNode el)
        {
            base.Load(el);
            this.TransitionId = el.GetAttributeAsString("transitionId");

            // Entries lacking a name or value are skipped; a repeated name makes Dictionary.Add
            // throw during load.
            foreach (var prop in el.Descendants("property"))
            {
                var name = prop.Attribute("name");
                var value = prop.Attribute("value");
                if (name != null && value != null)
                {
                    var comp = new ComponentProperty
                    {
                        Value = value,
                    };

                    var dataFormat = prop.Attribute("dataFormat");
                    if (dataFormat != null)
                    {
                        comp.DataFormat = dataFormat;
                    }

                    this.Properties.Add(name, comp);
                }
            }
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, List<string> elements, MessageContext context)
        {
            if (!elements.Any())
            {
                return Enumerable.Empty<IOnceExecute>();
            }

            var executes = new List<IOnceExecute>();

            var stateIds = context.EvalAsEnumerable<string>(TransitionId).ToList();

            // A null paired id skips the element, while an empty one reaches CreateStateExecuter
            // and throws there.
            if (stateIds.Any())
            {
                for (var index = 0; index < elements.Count; index++)
                {
                    var stateId = stateIds.GetValueByIndex(index);
                    var element = elements[index];

                    if (stateId != null)
                    {
                        executes.Add(CreateStateExecuter(scene, element, stateId));
                    }
                }
            }

            foreach (var prop in Properties)
            {
                var formatter = !string.IsNullOrEmpty(prop.Value.DataFormat)
                    ? FormatHelper.GetFormatter(prop.Value.DataFormat)
                    : null;

                var props = context.EvalAsEnumerable<object>(prop.Value.Value, formatter).ToList();
                if (props.Any())
                {
                    for (var index = 0; index < elements.Count; index++)
                    {
                        var value = props.GetValueByIndex(index);
                        var element = elements[index];
                        // The name is evaluated per element; the execute records the unevaluated
                        // key.
                        var set = GetPropertySet(scene, element, context.EvalAsString(prop.Key), value);
                        executes.Add(new PropertyChangeOnceExecute(set.Item1, set.Item2, prop.Key));
                    }
                }
            }

            // A single execute is returned as is; two or more run together in one group that waits
            // for all of them.
            if (executes.Count > 1)
            {
                return new GroupOnceExecute[]
                {
                    new GroupOnceExecute(executes, IsInitial, GroupWaitType.All),
                };
            }

            return executes;
        }

        /// <summary>
        /// The element must be found by its own id, with no search by state as a fallback; the
        /// transition id is only checked for emptiness and then passed to the execute.
        /// </summary>
        private TransitionOnceExecute CreateStateExecuter(SceneObject scene, string elementId, string transitionId)
        {
            if (string.IsNullOrEmpty(transitionId))
            {
                throw new ArgumentException(string.Format("The Transition with id: {0} is empty.", transitionId));
            }

            var element = scene.FindByUniqueId(elementId);
            if (element == null)
            {
                throw new ArgumentException(string.Format("Can't to find element: {0}", elementId));
            }

            return new TransitionOnceExecute(element.StateMachine, transitionId, IsInitial);
        }

        private static Tuple<List<ReflectComponent>, object> GetPropertySet(SceneObject scene, string elementId, string propertyName, object value)
        {
            // "root" in any case stands for the scene itself when no node carries that id.
            var findNodes = scene.FindAllByUniqueId(elementId).ToList();
            if (!findNodes.Any() &&
                string.Compare(elementId, "root", StringComparison.OrdinalIgnoreCase) == 0)
            {
                findNodes.Add(scene);
            }

            var elements = findNodes.OfType<ReflectComponent>()
                                    .Where(x => x.PropertyMap.ContainsProperty(propertyName))
                                    .ToList();

            if (!elements.Any())
            {
                throw new ArgumentException(string.Format("There are no elements with id: {0} and property {1}", elementId, propertyName));
            }

            // The first match's property type decides the conversion for every matched element.
            var sourceProperty = elements.First().PropertyMap.GetPropertyHolder(propertyName);

            var type = sourceProperty.PropertyType.Type;
            object propertyValue;
            // Enum text is parsed case-insensitively; other types go through Convert.ChangeType,
            // which throws on incompatible values.
            if (type.GetTypeInfo().IsEnum)
            {
                propertyValue = Enum.Parse(type, value.ToString(), true);
            }
            else
            {
                propertyValue = Convert.ChangeType(value, type);
            }

            return new Tuple<List<ReflectComponent>, object>(elements, propertyValue);
        }
    }
}
