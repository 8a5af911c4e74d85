/*
 * Adds to the base UI factory creation methods whose resource path comes from a
 * ResourcePathAttribute type TAttr, plus T-only overloads, and narrows WithScope so it returns
 * IUIFactory.
 */
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using ContentSystem.Scenes;
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace SYDENOR.Common.View
{
    public interface IUIFactory : IRenvatraUIFactoryBase
    {
        /// <summary>
        /// TAttr is passed only as a type argument; no attribute instance is handed in.
        /// </summary>
        [System.Obsolete("This method is deprecated. Consider using asynchronous variant instead.")]
        T Create<T, TAttr>(bool initialize = false, object tag = null) where T : IDisposableOwner where TAttr : ResourcePathAttribute;

        [System.Obsolete("This method is deprecated. Consider using asynchronous variant instead.")]
        T Create<T>(bool initialize = false, object tag = null) where T : IDisposableOwner;

        /// <summary>
        /// The four async variants share one parameter list (initialize defaulting to false, an
        /// optional tag and an optional token) and the same constraints, and differ only by name:
        /// plain, WithAttr, WithDefaultAttr and Lazy.
        /// </summary>
        Task<T> CreateAsync<T, TAttr>(bool initialize = false, object tag = null,
            CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner where TAttr : ResourcePathAttribute;

        Task<T> CreateWithAttrAsync<T, TAttr>(bool initialize = false, object tag = null,
            CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner where TAttr : ResourcePathAttribute;

        Task<T> CreateWithDefaultAttrAsync<T, TAttr>(bool initialize = false, object tag = null,
            CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner where TAttr : ResourcePathAttribute;

        Task<T> CreateAsyncLazy<T, TAttr>(bool initialize = false, object tag = null,
            CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner where TAttr : ResourcePathAttribute;

        /// <summary>
        /// This WithScope hides the base member, so a caller holding the object as
        /// IRenvatraUIFactoryBase gets the base return type.
        /// </summary>
        IUIFactory WithScope(ILifetimeScope scope);
    }
}
