/*
 * Resolves a typed control from a scene object and its content manager, with an optional Autofac
 * lifetime scope.
 */
using Autofac;
using Evtero.Content;

namespace ContentSystem.Scenes
{
    public interface IUiControlResolver
    {
        T Resolve<T>(GameComponent sceneObject, IHierarchicContentManager contentManager, ILifetimeScope scope = null);
    }
}
