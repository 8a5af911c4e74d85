/*
 * Runs named action scripts against a scene. The constructor parses the configuration and replaces
 * or extends its scripts with templates. `Execute` asks each container for its executors, groups
 * them per sequence and drops empty groups. It records the groups for later disposal, then runs
 * the sequences in order: all executors of a sequence start together, and the next sequence begins
 * when the first executor of the current one raises `Done`. After the last sequence,
 * `OnExecuteEnded` fires with the method name. `CleanUp` disposes executors that have no
 * `SharedArea` unless it is forced, and `Dispose` forces it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Core;
using MinigameEngine.Infrastructure.Executor.Container;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using MinigameEngine.Infrastructure.Interface;
using ExecuteStateToExecute = System.Tuple<string, System.Collections.Generic.List<System.Collections.Generic.List<MinigameEngine.Infrastructure.Executor.Container.IExecuteContainer>>>;

// ReSharper disable once CheckNamespace
namespace MinigameEngine.Infrastructure.Executor
{
    public class MiniGameExecute : IDisposable
    {
        /// <summary>
        /// Maps each state or method name to its sequences of containers after template merging.
        /// </summary>
        private readonly Dictionary<string, List<List<IExecuteContainer>>> data;

        /// <summary>
        /// Holds one entry per `Execute` call and keeps growing until `Dispose` clears it.
        /// </summary>
        private readonly List<List<List<IOnceExecute>>> executionCollection;

        private IResourceManager _resourceManager;
        public static bool IsSoundEnabled;

        public MiniGameExecute(XmlNode executeConfiguration, TemplateHolder templateHolder, IResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
            executionCollection = new List<List<List<IOnceExecute>>>();

            Dictionary<string, ExecuteStateToExecute> dataLoaded = ExecuteParser.Load(executeConfiguration);
            IDictionary<string, ExecuteStateToExecute> template = templateHolder.TemplateExecute;

            data = MergeData(dataLoaded, template);
        }

        /// <summary>
        /// Fires after the last sequence ends, or synchronously inside `Execute` when no sequence
        /// produced an executor.
        /// </summary>
        public event EventHandler<ExecuteArgs> OnExecuteEnded;

        public void CleanUp(bool force = false)
        {
            foreach (var execution in executionCollection.Where(execution => execution != null && execution.Any()))
            {
                foreach (var sequence in execution)
                {
                    foreach (var internalExecution in sequence)
                    {
                        // Executors with a shared area are kept on a normal cleanup.
                        if (internalExecution.SharedArea == null || force)
                        {
                            internalExecution.Dispose();
                        }
                    }
                }
            }
        }

        public void Dispose() 
        {
            CleanUp(true);
            data.Clear();
            executionCollection.Clear();
        }

        public bool Execute(SceneObject scene, string methodName, Messaging.IRoundMessage message)
        {
            if (data.ContainsKey(methodName))
            {
                var sequenceStack = data[methodName];

                // A container may yield several executors, which are flattened into one parallel
                // group for its sequence.
                var execution = sequenceStack
                    .Select(executeContainers => executeContainers
                        .SelectMany(executeContainer => executeContainer.GetExecutor(scene, message, _resourceManager))
                        .ToList())
                    .Where(executes => executes.Any())
                    .ToList();
                executionCollection.Add(execution);

                ExecuteComplex(execution, methodName);
                return true;
            }

            return false;
        }

        static void ExecuteParallel(IEnumerable<IOnceExecute> states)
        {
            foreach (var state in states)
            {
                state.Start();
            }
        }

        void ExecuteComplex(IEnumerable<IEnumerable<IOnceExecute>> sequenceStates, object argument)
        {
            if (!sequenceStates.Any())
            {
                InvokeEndEvent(argument);
                return;
            }

            var first = sequenceStates.First();
            var once = first.First();

            // Only the first executor's `Done` advances the chain, and the handler is attached
            // before `Start` so a `Done` raised during start is still caught.
            once.Done += (sender, e) => ExecuteComplex(sequenceStates.Skip(1), argument);

            ExecuteParallel(first);
        }

        void InvokeEndEvent(object argument)
        {
            if (OnExecuteEnded != null)
            {
                OnExecuteEnded(this, new ExecuteArgs(argument));
            }
        }

        /// <summary>
        /// A round entry whose `Template` names a known template takes that template's sequences
        /// and drops its own. For example, `Win` with template `Base` runs `Base`'s actions.
        /// Template entries not already present, including `Base` itself, are then added under
        /// their own names.
        /// </summary>
        Dictionary<string, List<List<IExecuteContainer>>> MergeData(
            IDictionary<string, ExecuteStateToExecute> roundData,
            IDictionary<string, ExecuteStateToExecute> templateData)
        {
            if (templateData == null)
            {
                // Without templates, template names are ignored and only the round's own sequences
                // are kept.
                return roundData.ToDictionary(kv => kv.Key, kv => kv.Value.Item2);
            }

            var result = new Dictionary<string, List<List<IExecuteContainer>>>();

            foreach (var item in roundData)
            {
                var templateName = item.Value.Item1;
                ExecuteStateToExecute tempData;
                if (!string.IsNullOrEmpty(templateName) && templateData.TryGetValue(templateName, out tempData))
                {
                    result.Add(item.Key, tempData.Item2);
                }
                else
                {
                    result.Add(item.Key, item.Value.Item2);
                }
            }

            foreach (var item in templateData.Where(c => !result.ContainsKey(c.Key)))
            {
                result.Add(item.Key, item.Value.Item2);
            }

            return result;
        }
    }
}
