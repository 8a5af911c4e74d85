/*
 * Creates scene-backed UI objects in three steps. The scene factory loads the scene for a type
 * using its resource attribute. Autofac then resolves that type with the scene as its first
 * constructor argument. Finally, ownership of the loaded content resource is handed to the new
 * object.
 */
using Autofac;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using IDisposableOwner = ContentSystem.Scenes.IDisposableOwner;
using System;

namespace BRITEVEX.Shared
{
    public class UIFactory
    {
        private readonly SceneFactory _sceneFactory;
        private readonly IComponentContext _serviceLocator;

        public UIFactory(SceneFactory sceneFactory, IComponentContext serviceLocator)
        {
            this._sceneFactory = sceneFactory;
            this._serviceLocator = serviceLocator;
        }

        public T CreateAndInitialize<T>()
        {
            return Create<T>(true);
        }

        public T Create<T>(bool initialize = false)
        {
            return Create<T, SceneResourceAttribute>(initialize);
        }

        /// <summary>
        /// TAttr selects which attribute type the scene factory reads from T. The result must
        /// implement IDisposableOwner; otherwise an ArgumentException is thrown after resolution,
        /// and the resolved object is not returned.
        /// </summary>
        public T Create<T, TAttr>(bool initialize = false) where TAttr : SceneResourceAttribute
        {
            var sc = _sceneFactory.Create<TAttr>(typeof(T), initialize);
            // PositionalParameter(0, ...) fills only the first constructor parameter, such as a
            // popup's root SceneObject. Autofac supplies the remaining parameters.
            var res = _serviceLocator.Resolve<T>(new PositionalParameter(0, sc.Scene));
            var disposableOwner = res as IDisposableOwner;
            if (disposableOwner != null)
                disposableOwner.AddOwnership(sc.ContentManagerResource);
            else
                throw new ArgumentException("Type does not implement IDisposableOwner interface");
            return res;
        }
    }
}
