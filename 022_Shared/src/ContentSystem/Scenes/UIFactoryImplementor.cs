using System.Linq;
using System.Runtime.CompilerServices;
using Autofac;
using Evtero.Content;
using SYDENOR.Common.UI;

namespace ContentSystem.Scenes
{
    public class UIFactoryImplementor : IUIFactoryImplementor
    {
        private readonly SceneFactory _sceneFactory;
        private readonly IUiControlResolver _uiControlResolver;

        public UIFactoryImplementor(SceneFactory sceneFactory, IUiControlResolver uiControlResolver)
        {
            _sceneFactory = sceneFactory;
            _uiControlResolver = uiControlResolver;
        }

        public T Create<T>(string path, SceneVersion version, bool initialize, ILifetimeScope scope) where T : IDisposableOwner
        {
            IHierarchicContentManager contentManager;
            var root = _sceneFactory.CreateScene(path, out contentManager);
            var ctor = typeof(T).GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .OrderByDescending(c => c.GetParameters().Length).First();
            var args = _uiControlResolver.ResolveArguments(ctor.GetParameters(), root, contentManager, scope);
            if (!initialize)
                return (T)ctor.Invoke(args);

            var view = RuntimeHelpers.GetUninitializedObject(typeof(T));
            new ViewFieldsInitializeCommand().Execute(view, root, root);
            ctor.Invoke(view, args);
            return (T)view;
        }
    }
}
