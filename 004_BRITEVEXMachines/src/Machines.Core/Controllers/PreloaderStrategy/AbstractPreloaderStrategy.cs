/*
 * Serves as the base for preloader strategies. It holds the resource loaders, the resource manager
 * and the execution strategies, loads the loaders one by one while reporting progress, and turns
 * the subclass's untyped BuildResult task into the OperationResult that IPreloaderStrategy
 * returns. Callers run Init, then Load, then BuildResult, and Load needs _components to be set by
 * then.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public abstract class AbstractPreloaderStrategy<TResult> : IPreloaderStrategy<TResult>
    {
        /// <summary>
        /// Static, so each constructor call reassigns this single logger, shared by every strategy
        /// instance, to the name passed in that call.
        /// </summary>
        protected static Logger Log;

        protected IResourceLoader[] _components;
        protected IResourceManager _resourceManager;

        protected int _gameId;
        protected readonly IExecutionStrategies _executionStrategies;
        protected readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        protected readonly MachineResourceFactory _machineResourceFactory;

        public IResourceManager ResourceManager
        {
            get { return _resourceManager; }
        }

        protected AbstractPreloaderStrategy(int gameId, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachineResourceFactory machineResourceFactory, string strategyName)
        {
            _gameId = gameId;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _machineResourceFactory = machineResourceFactory;

            Log = LogManager.Default.GetLogger(strategyName);
        }

        protected AbstractPreloaderStrategy(IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, string strategyName)
        {
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;

            Log = LogManager.Default.GetLogger(strategyName);
        }

        protected abstract string ContentDirectory { get; }

        public abstract void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken);

        public virtual void Load(IProgress<float> progress, CancellationToken stopToken)
        {
            Log.Trace(LogCategory.Machine | LogCategory.Init, "Start loading components");

            var componentsTimes = new long[_components.Length];

            var sw = new Stopwatch();
            // Splits 85 progress points over the loaders plus one spare part, offset by 10. With 4
            // loaders each part is 17, and the reports are 27, 44, 61 and 78, which stays below
            // the 95 the controller reports after loading.
            var loadingPartSize = 85f / (_components.Length + 1);

            for (var i = 0; i < _components.Length; i++)
            {
                // Cancellation ends the loop without throwing; the remaining loaders are skipped
                // and their times stay 0.
                if (stopToken.IsCancellationRequested)
                {
                    break;
                }

                var component = _components[i];

                // Progress is reported before each loader runs, so the value shown leads the work
                // by one part.
                progress.Report(loadingPartSize * (i + 1) + 10);
                sw.Restart();
                component.Load(_resourceManager);
                // Times are stored by index so they can be zipped with _components for the trace
                // below.
                componentsTimes[i] = sw.ElapsedMilliseconds;
            }

            // The ranking sorts every timing, so it is built only when trace logging is enabled.
            if (Log.IsEnabled(LogLevel.Trace))
            {
                Log.Trace(LogCategory.Machine | LogCategory.Init, "Top 5 heavy components:\n" + string.Join("\n",
                    componentsTimes.Zip(_components, (t, c) => new Tuple<long, IResourceLoader>(t, c))
                        .OrderByDescending(t => t.Item1).Take(5).Select(t => String.Format("Component '{0}' - {1}ms", t.Item2.GetType(), t.Item1))));
            }
        }

        /// <summary>
        /// Subclasses return either a Task&lt;MachinesRequestResult&lt;TResult&gt;&gt; or a
        /// Task&lt;OperationResult&lt;TResult&gt;&gt;; the explicit interface method below tells
        /// the two apart.
        /// </summary>
        public abstract Task BuildResult(CancellationToken stopToken);

        async Task<OperationResult<TResult>> IPreloaderStrategy<TResult>.BuildResult(CancellationToken stopToken)
        {
            var task = BuildResult(stopToken);

            // A task that is not a request-result task is cast to Task<OperationResult<TResult>>;
            // a task of any other type makes that cast throw InvalidCastException.
            var requestTask = task as Task<MachinesRequestResult<TResult>>;
            if (requestTask == null)
                return await (Task<OperationResult<TResult>>)task;

            var requestResult = await requestTask;
            if (requestResult.IsCompleted)
                return new OperationResult<TResult>(requestResult.Result);

            // An invalid request gives an OperationResult built from default(TResult), which is
            // null for a reference type, while a cancelled one gives the parameterless form. This
            // keeps the two apart for the controller's IsCompleted and null checks.
            return requestResult.IsInvalid ? new OperationResult<TResult>(default(TResult)) : new OperationResult<TResult>();
        }
    }
}
