using Autofac;
using Evtero.Components;
using Evtero.Content;

namespace ContentSystem.Scenes
{
    // Builds a view on its scene object and content manager (the view's other constructor arguments come from the scope).
    public interface IUiControlResolver
    {
        T Resolve<T>(GameComponent sceneObject, IHierarchicContentManager contentManager, ILifetimeScope scope = null);
    }
}
