/*
 * Process-wide registry of once-executes keyed by an area and a name, so different rounds can hand
 * a running execute to one another.
 */
using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Executor
{
    public sealed class SharedExecutes : IDisposable
    {
        public static readonly SharedExecutes Instance = new SharedExecutes();

        private readonly Dictionary<Tuple<string, string>, IOnceExecute> _executes = new Dictionary<Tuple<string, string>, IOnceExecute>();

        private SharedExecutes()
        {
        }

        public IOnceExecute Pop(string area, string name)
        {
            IOnceExecute result;
            // A null or empty area, or an unknown key, returns null. A found entry stays in the
            // registry.
            if (string.IsNullOrEmpty(area) || !_executes.TryGetValue(Tuple.Create(area, name), out result))
            {
                return null;
            }
            return result;
        }

        public void Push(string area, string name, IOnceExecute execute)
        {
            if (!string.IsNullOrEmpty(area))
            {
                // Replaces any entry with the same key without disposing it. An empty area is
                // ignored.
                _executes[Tuple.Create(area, name)] = execute;
            }
        }

        /// <summary>
        /// Disposes every stored execute and empties the registry. The Instance remains usable
        /// afterward.
        /// </summary>
        public void Dispose()
        {
            foreach (var execute in _executes.Values)
            {
                execute.Dispose();
            }
            _executes.Clear();
        }
    }
}
