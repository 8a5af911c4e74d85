/*
 * Loads a scene from a path and resolves a view of the requested type over the scene's root node
 * and content manager. When asked, it also runs field initialization on that view. A scope passed
 * per call takes precedence over the default scope set through WithScope.
 */
using Autofac;
using Evtero.Content;
using SYDENOR.Common.UI;

namespace ContentSystem.Scenes
{
    public class UIFactoryImplementor : IUIFactoryImplementor
    {
        private readonly SceneFactory _sceneFactory;
        private readonly IUiControlResolver _uiControlResolver;
        private ILifetimeScope _defaultScope;

        public UIFactoryImplementor(SceneFactory sceneFactory, IUiControlResolver uiControlResolver)
        {
            _sceneFactory = sceneFactory;
            _uiControlResolver = uiControlResolver;
        }

        public T Create<T>(string path, SceneVersion version, bool initialize, ILifetimeScope scope) where T : IDisposableOwner
        {
            IHierarchicContentManager contentManager;
            var root = _sceneFactory.CreateScene(path, out contentManager);
            // A null scope falls back to _defaultScope, which stays null until WithScope is
            // called.
            var view = _uiControlResolver.Resolve<T>(root, contentManager, scope ?? _defaultScope);
            if (initialize)
                new ViewFieldsInitializeCommand().Execute(view, root, root);
            return view;
        }

        /// <summary>
        /// Replaces only the fallback scope. A non-null scope passed to Create still wins.
        /// </summary>
        public void WithScope(ILifetimeScope scope)
        {
            _defaultScope = scope;
        }
    }
}
