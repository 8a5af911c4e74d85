/*
 * Contract for creating UI resources of any IDisposableOwner type, from a scene path and
 * SceneVersion, from a tag, or from T alone, optionally initializing them. Each synchronous method
 * is marked obsolete and has an asynchronous counterpart, and most of those take a
 * CancellationToken. The Try variants report success as a bool, either as the return value with an
 * out parameter or as the Key of a KeyValuePair. WithScope returns a factory bound to a given
 * Autofac lifetime scope.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using ContentSystem.Scenes;


namespace SYDENOR.Common.View
{
    public interface IRenvatraUIFactoryBase
    {
        /// <summary>
        /// Calling an [Obsolete] member without the error flag raises only a compiler warning, so
        /// existing callers still build.
        /// </summary>
        [Obsolete("This method is deprecated. Consider using asynchronous variant instead.")]
        T Create<T>(string path, SceneVersion version, bool initialize = false) where T : IDisposableOwner;

        [Obsolete("This method is deprecated. Consider using asynchronous variant instead.")]
        T CreateAndInitialize<T>() where T : IDisposableOwner;

        [Obsolete("This method is deprecated. Consider using asynchronous variant instead.")]
        T CreateAndInitialize<T>(object tag) where T : IDisposableOwner;

        [Obsolete("This method is deprecated. Consider using asynchronous variant instead.")]
        T CreateAndInitialize<T>(string path, SceneVersion version = SceneVersion.Version2) where T : IDisposableOwner;

        Task<T> CreateAndInitializeAsync<T>(CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner;

        Task<T> CreateAndInitializeAsync<T>(object tag, CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner;

        /// <summary>
        /// The path-based overloads default version to SceneVersion.Version2, while Create and
        /// CreateAsync require the version to be passed.
        /// </summary>
        Task<T> CreateAndInitializeAsync<T>(string path, SceneVersion version = SceneVersion.Version2,
            CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner;

        Task<T> CreateAsync<T>(string path, SceneVersion version, bool initialize = false,
            CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner;

        [Obsolete("This method is deprecated. Consider using asynchronous variant instead.")]
        bool TryCreateAndInitialize<T>(out T obj, object tag = null) where T : IDisposableOwner;

        /// <summary>
        /// The async Try result packs the success flag as Key and the created object as Value;
        /// unlike its path-based sibling, this method takes no CancellationToken.
        /// </summary>
        Task<KeyValuePair<bool, T>> TryCreateAndInitializeAsync<T>(object tag = null) where T : IDisposableOwner;

        [Obsolete("This method is deprecated. Consider using asynchronous variant instead.")]
        bool TryCreateAndInitializeWithPath<T>(string path, out T obj, SceneVersion version = SceneVersion.Version2)
            where T : IDisposableOwner;

        Task<KeyValuePair<bool, T>> TryCreateAndInitializeWithPathAsync<T>(string path,
            SceneVersion version = SceneVersion.Version2, CancellationToken token = default(CancellationToken))
            where T : IDisposableOwner;

        IRenvatraUIFactoryBase WithScope(ILifetimeScope scope);
    }
}
