/*
 * Turns one configured element action into executes that drive state-machine states and set
 * reflected properties on scene elements. Load reads the event id, optional source state, loop
 * flag, iteration count and property children. GetExecutorCore evaluates these against the message
 * context and pairs the element at each index with the value at the same index of each evaluated
 * list. State executes come first, then property changes in dictionary order, and two or more
 * results are wrapped in one group that waits for all of them.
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
    public class ComponentExecuteContainer : ElementExecuteContainer
    {
        /// <summary>
        /// Expression evaluated per call into state ids, matched to target elements by position.
        /// </summary>
        public string EventId;

        /// <summary>
        /// Optional expression for the state each element must start from; when it evaluates empty,
        /// a plain StateOnceExecute is built.
        /// </summary>
        public string FromState;

        /// <summary>
        /// Keyed by the property name expression; each value holds the value expression and an
        /// optional data format.
        /// </summary>
        public Dictionary<string, ComponentProperty> Properties { get; private set; }

        /// <summary>
        /// Defaults to 1 and is handed to every state execute.
        /// </summary>
        protected int IterationCount;

        public ComponentExecuteContainer()
            : base(ExecuteType.ComponentAction)
        {
            this.Properties = new Dictionary<string, ComponentProperty>();
            this.IterationCount = 1;
        }

        public override void Load(XmlNode el)
        {
            base.Load(el);
            this.EventId = el.GetAttributeAsString("eventId");
            // Only the attribute's presence counts, so loop="false" still turns looping on.
            this.Loop = el.Attribute("loop") != null;
            this.FromState = el.GetAttributeAsString("fromState");

            var iterProp = el.GetAttributeAsString("iterations");
            if (!string.IsNullOrEmpty(iterProp))
            {
                // Convert.ToInt32 throws on non-numeric text, so a malformed value fails the load.
                IterationCount = Convert.ToInt32(iterProp);
            }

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
            // With no target elements nothing is evaluated and no executes are produced.
            if (!elements.Any())
            {
                return Enumerable.Empty<IOnceExecute>();
            }

            var executes = new List<IOnceExecute>();

            var stateIds = context.EvalAsEnumerable<string>(EventId).ToList();
            var fromStateIds = context.EvalAsEnumerable<string>(FromState).ToList();

            // An element whose paired state id comes back null gets no state execute.
            if (stateIds.Any())
            {
                for (var index = 0; index < elements.Count; index++)
                {
                    var stateId = stateIds.GetValueByIndex(index);
                    var fromState = fromStateIds.GetValueByIndex(index);
                    var element = elements[index];

                    if (stateId != null)
                    {
                        executes.Add(CreateStateExecuter(scene, element, stateId, fromState,
                            Loop, IterationCount));
                    }
                }
            }
            
            foreach (var prop in Properties)
            {
                // Only a non-empty data format selects a formatter for evaluating the value
                // expression.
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
                        // The property name is evaluated per element, while the
                        // PropertyChangeOnceExecute keeps the raw key.
                        var set = GetPropertySet(scene, element, context.EvalAsString(prop.Key), value);
                        executes.Add(new PropertyChangeOnceExecute(set.Item1, set.Item2, prop.Key));
                    }
                }
            }

            // A single execute is returned as is; two or more run together in one group carrying
            // this container's IsInitial.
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
        /// Finds the element by id, falling back to the first element holding the state, then
        /// checks the target and optional source state, throwing ArgumentException when any is
        /// missing.
        /// </summary>
        private StateOnceExecute CreateStateExecuter(SceneObject scene, string elementId, string eventId, string fromState,
            bool loop, int iteration = 1)
        {
            var element = scene.FindByUniqueId(elementId) ??
                          scene.FindElementsByStateId(eventId).FirstOrDefault();

            if (element == null)
            {
                throw new ArgumentException(string.Format("Can't to find element: {0} with state: {1}", elementId, eventId));
            }

            var state = element.StateMachine.FindStateById<State>(eventId);
            if (state == null)
            {
                throw new ArgumentException(string.Format("The element's {0} state machine does not contains state with id: {1}.",
                    elementId, eventId));
            }

            if (!string.IsNullOrEmpty(fromState))
            {
                var sourceState = element.StateMachine.FindStateById<State>(fromState);
                if (sourceState == null)
                {
                    throw new ArgumentException(string.Format("The element's {0} state machine does not contains state with id: {1}.",
                        elementId, fromState));
                }

                return new StateFromOnceExecute(element.StateMachine, state, sourceState, loop, IsInitial, iteration);
            }

            return new StateOnceExecute(element.StateMachine, state, loop, IsInitial, iteration);
        }

        /// <summary>
        /// Collects every node with the id that exposes the property; "root" in any case means the
        /// scene itself, but only when no node carries that id.
        /// </summary>
        private static Tuple<List<ReflectComponent>, object> GetPropertySet(SceneObject scene, string elementId, string propertyName, object value)
        {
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

            // The first match's property type decides the conversion for all matches, so every
            // matched element receives the same converted value.
            var sourceProperty = elements.First().PropertyMap.GetPropertyHolder(propertyName);

            var type = sourceProperty.PropertyType.Type;
            object propertyValue;
            // Enums are parsed case-insensitively from text, e.g. "left" matches Left; other types
            // go through Convert.ChangeType, which throws when the value cannot convert.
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
