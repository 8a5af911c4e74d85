/*
 * Contract for preloading that yields a typed result. It has a setup step that takes the game API
 * and a view context, a loading step that reports float progress, and an asynchronous step that
 * builds the operation result, each taking a cancellation token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public interface IPreloaderStrategy<TResult>
    {
        IResourceManager ResourceManager { get; }

        void Init(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken);

        void Load(IProgress<float> progress, CancellationToken stopToken);

        Task<OperationResult<TResult>> BuildResult(CancellationToken stopToken);
    }
}
