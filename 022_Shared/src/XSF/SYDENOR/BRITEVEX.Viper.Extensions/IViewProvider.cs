/*
 * Disposable source of views typed as TApi, which can report whether it handles a given view type.
 * Views can be obtained synchronously or asynchronously, optionally inside a container and with a
 * tag. ResolveRawViewAsync returns an untyped object, and the async methods accept a cancellation
 * token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;

namespace BRITEVEX.Viper.Extensions
{
    public interface IViewProvider<TApi> : IDisposable
    {
        bool CanProvide(Type viewType);

        TApi GetView(ContainerNode container = null, object tag = null);

        Task<TApi> GetViewAsync(ContainerNode container = null, CancellationToken cancellationToken = default(CancellationToken),
            object tag = null);

        Task<object> ResolveRawViewAsync(ContainerNode container = null,
            CancellationToken cancellationToken = default(CancellationToken), object tag = null);

        Task<TApi> ResolveViewAsync(ContainerNode container = null,
            CancellationToken cancellationToken = default(CancellationToken), object tag = null);
    }
}
