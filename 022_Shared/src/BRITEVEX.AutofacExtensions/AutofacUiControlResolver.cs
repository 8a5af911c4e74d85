/*
 * Resolves UI controls through Autofac for a given scene object and content manager.
 */
using Autofac;
using ContentSystem.Scenes;
using Evtero.Components;
using Evtero.Content;

namespace BRITEVEX.AutofacExtensions
{
    public class AutofacUiControlResolver : IUiControlResolver
    {
        private readonly IComponentContext _componentContext;

        public ILifetimeScope Scope;

        public AutofacUiControlResolver(IComponentContext componentContext)
        {
            _componentContext = componentContext;
        }

        /// <summary>
        /// Resolves from the passed scope, or from the constructor context when it is null; the
        /// scene object fills the first constructor parameter by position, and the content manager
        /// fills any parameter of its type.
        /// </summary>
        public T Resolve<T>(GameComponent sceneObject, IHierarchicContentManager contentManager, ILifetimeScope scope = null)
        {
            return (scope ?? _componentContext).Resolve<T>(
                new PositionalParameter(0, sceneObject), 
                new TypedParameter(typeof(IHierarchicContentManager), contentManager));
        }
    }
}
