/*
 * Starts the requested number of CreateAndInitializeAsync calls at once with one shared token, and
 * returns the views in start order once all finish. A zero or negative count yields an empty
 * array, and any faulted creation faults the whole result.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;

namespace SYDENOR.Common.View
{
    public static class UIFactoryExtension
    {
        public static async Task<T[]> CreateAndInitializeManyAsync<T>(
            this IRenvatraUIFactoryBase factory, int viewsAmount, CancellationToken token = default)
            where T : IDisposableOwner
        {
            var createTasks = new List<Task<T>>();
            for (var i = 0; i < viewsAmount; i++)
            {
                var task = factory.CreateAndInitializeAsync<T>(token);
                createTasks.Add(task);
            }

            return await Task.WhenAll(createTasks);
        }
    }
}
