using Autofac;

namespace ContentSystem.Scenes
{
    // Creates a view on its scene; initialize binds the fields the view left empty to the scene's nodes of the same name.
    public interface IUIFactoryImplementor
    {
        T Create<T>(string path, SceneVersion version, bool initialize, ILifetimeScope scope) where T : IDisposableOwner;

        // The scope views are resolved in when Create is given none (ScopedUiFactory: the current lifetime scope).
        void WithScope(ILifetimeScope scope);
    }
}
