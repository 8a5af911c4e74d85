/*
 * Creates IDisposableOwner UI objects from a path and a SceneVersion inside an Autofac lifetime
 * scope; WithScope supplies a scope.
 */
using Autofac;

namespace ContentSystem.Scenes
{
    public interface IUIFactoryImplementor
    {
        T Create<T>(string path, SceneVersion version, bool initialize, ILifetimeScope scope) where T : IDisposableOwner;

        void WithScope(ILifetimeScope scope);
    }
}
