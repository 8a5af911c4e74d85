/*
 * Holds the current game lifetime scope, along with an id used in log lines. SwitchGameScope
 * replaces the scope and returns the previous one without disposing it, so the caller owns the old
 * scope; Dispose disposes only the current one.
 */
using System;
using Autofac;
using SYDENOR.Common.Logging;
using XLog;

namespace SYDENOR.Common
{
    public class GameScopeOwner : IDisposable
    {
        private ILifetimeScope _scope;
        private string _id;
        public ILifetimeScope GameScope { get { return _scope; } }

        public ILifetimeScope SwitchGameScope(ILifetimeScope scope, string id)
        {
            var oldScope = _scope;
            // A new Guid is appended so repeated switches with the same id log distinct ids.
            _id = $"{id} {Guid.NewGuid()}";
            _scope = scope;
            Log.Info(LogCategory.Application | LogCategory.Init, $"SetGameScope Id => {_id} Tag => {_scope.Tag}");
            return oldScope;
        }

        private void DisposeOldScope()
        {
            if (_scope != null)
            {
                _scope.Dispose();
                _scope = null;
            }
        }

        static readonly Logger Log = LogManager.Default.GetLogger("GameScopeOwner");

        public void Dispose()
        {
            DisposeOldScope();
            Log.Info(LogCategory.Application | LogCategory.Init, "GameScopeOwner scope is Dispose => $" + _id);
        }
    }
}
