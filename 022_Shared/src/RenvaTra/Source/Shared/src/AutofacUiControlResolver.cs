/*
 * Lets UI code create controls through Autofac and pass each control its scene object and content
 * manager.
 */
using Autofac;
using ContentSystem.Scenes;
using Evtero.Components;
using Evtero.Content;

namespace BRITEVEX.Shared
{
    public class AutofacUiControlResolver : IUiControlResolver
    {
        private readonly IComponentContext _componentContext;

        public AutofacUiControlResolver(IComponentContext componentContext)
        {
            _componentContext = componentContext;
        }

        public T Resolve<T>(GameComponent sceneObject, IHierarchicContentManager contentManager)
        {
            // The scene object is given as the first constructor argument by position, while the
            // content manager is matched to whichever constructor parameter has the type
            // IHierarchicContentManager.
            return _componentContext.Resolve<T>(new PositionalParameter(0, sceneObject), new TypedParameter(typeof(IHierarchicContentManager), contentManager));
        }
    }
}
