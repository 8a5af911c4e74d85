using Autofac;

namespace ContentSystem.Scenes
{
    // Creates a view on its scene: initialize binds the view's fields to the scene's nodes before its constructor runs.
    public interface IUIFactoryImplementor
    {
        T Create<T>(string path, SceneVersion version, bool initialize, ILifetimeScope scope) where T : IDisposableOwner;
    }
}
