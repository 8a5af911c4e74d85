using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using XLog;

namespace Core.Utils
{
    public class Flow
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Flow));

        private readonly CancellationToken _stopToken;
        private readonly string _name;
        private readonly List<KeyValuePair<string, Func<Task>>> _steps = new List<KeyValuePair<string, Func<Task>>>();

        public Flow(CancellationToken stopToken, string name)
        {
            _stopToken = stopToken;
            _name = name;
        }

        public Flow WithTask(Func<Task> step, string name)
        {
            _steps.Add(new KeyValuePair<string, Func<Task>>(name, step));
            return this;
        }

        public Flow WithVoid(Action step, string name)
        {
            return WithTask(() =>
            {
                step();
                return Task.CompletedTask;
            }, name);
        }

        public Flow WithFlow(Flow flow, string name)
        {
            return WithTask(flow.Run, name);
        }

        public async Task Run()
        {
            foreach (var step in _steps)
            {
                if (_stopToken.IsCancellationRequested)
                {
                    Log.Info($"Flow {_name} stopped before {step.Key}");
                    return;
                }

                try
                {
                    await step.Value();
                }
                catch (OperationCanceledException) when (_stopToken.IsCancellationRequested)
                {
                    Log.Info($"Flow {_name} stopped during {step.Key}");
                    return;
                }
                catch (Exception e)
                {
                    Log.Error($"Flow {_name}: step {step.Key} failed", e);
                    throw;
                }
            }
        }
    }
}
