/*
 * Turns an XML tree into a map from each `linkedState` element's `Name` to its `Template`
 * attribute and its list of action sequences. Each child of a `linkedState` is one sequence, and
 * each grandchild is one action. The action's `type` attribute picks the container kind, and the
 * container then reads its own settings from that node.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using MinigameEngine.Infrastructure.Executor.Container;
using MinigameEngine.Infrastructure.Executor.Extensions;

namespace MinigameEngine.Infrastructure.Executor
{
    public static class ExecuteParser
    {
        public static Dictionary<string, System.Tuple<string, List<List<IExecuteContainer>>>>
            Load(XmlNode root)
        {
            var resultStates = new Dictionary<string, System.Tuple<string, List<List<IExecuteContainer>>>>();

            // Keys come from the `Name` attribute, and `Dictionary.Add` throws `ArgumentException`
            // when two `linkedState` elements share a name.
            foreach (var execute in root.Elements("linkedState"))
            {
                var state = execute.Attribute("Name");
                var template = execute.Attribute("Template");
                var resultTemplate = template;

                var list = new List<List<IExecuteContainer>>();

                foreach (var sequence in execute.Elements())
                {
                    var actions = new List<IExecuteContainer>();

                    foreach (var action in sequence.Elements())
                    {
                        var typeName = action.GetAttributeAsString("type");
                        // A missing or empty `type` means `State`; `Enum.Parse` is case-sensitive
                        // and throws on an unknown name, so one bad action aborts the whole load.
                        var actionType = string.IsNullOrEmpty(typeName)
                            ? ExecuteType.State
                            : (ExecuteType) System.Enum.Parse(typeof (ExecuteType), typeName);

                        var executeContainer = ExecuteFactory.CreateContainer(actionType);
                        executeContainer.Load(action);

                        actions.Add(executeContainer);
                    }

                    // Empty sequences are dropped, so every stored sequence has a first action to
                    // mark as the entry point.
                    if (actions.Any())
                    {
                        actions.First().IsInitial = true;
                        list.Add(actions);
                    }
                }

                resultStates.Add(state, new System.Tuple<string, List<List<IExecuteContainer>>>(resultTemplate, list));
            }

            return resultStates;
        }
    }
}
