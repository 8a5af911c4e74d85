/*
 * Creates scene-backed UI objects. The public Create resolves a path and version for the requested
 * type and optional tag. The protected overloads let subclasses pass a path directly or ask for
 * field initialization. Every route ends in the implementor, which also receives the current
 * Autofac lifetime scope.
 */
using Autofac;

namespace ContentSystem.Scenes
{
    public class UIFactoryBase
    {
        private readonly IUIFactoryImplementor _implementor;
        private readonly IUiControlSceneMetadataResolver _sceneMetadataResolver;

        public UIFactoryBase(IUIFactoryImplementor implementor, IUiControlSceneMetadataResolver sceneMetadataResolver)
        {
            _implementor = implementor;
            _sceneMetadataResolver = sceneMetadataResolver;
        }

        /// <summary>
        /// Null until a subclass assigns it, and passed unchanged to the implementor on every
        /// create.
        /// </summary>
        protected ILifetimeScope Scope { get; set; }

        public virtual T Create<T>(bool initialize = false, object tag = null) where T : IDisposableOwner
        {
            // Metadata is resolved on every call. Nothing is cached here.
            var metadata = _sceneMetadataResolver.Resolve(typeof(T), tag);
            return Create<T>(metadata.Path, metadata.Version, initialize);
        }

        protected T Create<T>(string path, SceneVersion version, bool initialize = false) where T : IDisposableOwner
        {
            return _implementor.Create<T>(path, version, initialize, Scope);
        }

        protected T CreateAndInitialize<T>() where T : IDisposableOwner
        {
            return Create<T>(true);
        }

        protected T CreateAndInitialize<T>(object tag) where T : IDisposableOwner
        {
            return Create<T>(true, tag);
        }

        /// <summary>
        /// The default V03 is the same value as V3.
        /// </summary>
        protected T CreateAndInitialize<T>(string path, SceneVersion version = SceneVersion.V03) where T : IDisposableOwner
        {
            return Create<T>(path, version, true);
        }
    }
}
