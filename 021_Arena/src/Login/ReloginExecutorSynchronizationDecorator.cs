using System;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Relogin.API;

namespace BRITEVEX.Arena.Login
{
    /// <summary>
    /// Simple decorator which synchronizes multiple calls to <see cref="Execute"/>.
    /// Call to <see cref="Execute"/> when another call is running creates new task which returns task from the initial call.
    /// It allows manual relogin callers to be separated from code that handles relogin
    /// </summary>
    public class ReloginExecutorSynchronizationDecorator : IReloginExecutor
    {
        private readonly IReloginExecutor _reloginExecutor;
        private Lazy<Task> _reloginTaskLazy;

        public ReloginExecutorSynchronizationDecorator(IReloginExecutor reloginExecutor)
        {
            _reloginExecutor = reloginExecutor;
        }

        public async Task Execute(string source)
        {
            var reloginTaskLazy = new Lazy<Task>(() => _reloginExecutor.Execute(source),
                                                 LazyThreadSafetyMode.ExecutionAndPublication);
            var current = Interlocked.CompareExchange(ref _reloginTaskLazy, reloginTaskLazy, null);
            //if not null - creates new task which returns same result
            if (current == null)
            {
                try
                {
                    await reloginTaskLazy.Value;
                }
                finally
                {
                    Interlocked.CompareExchange(ref _reloginTaskLazy, null, reloginTaskLazy);
                }
            }
            else
            {
                await current.Value;
            }
        }

        public DateTime LastSuccessfulReloginTime => _reloginExecutor.LastSuccessfulReloginTime;
    }
}
