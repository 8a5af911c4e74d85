/*
 * Resolves UI control types from Autofac. The scene object fills the first constructor parameter
 * and the content manager fills the parameter of that type. It uses the scope passed in, or else
 * the scope that was current when the resolver was built.
 */
using Autofac;
using ContentSystem.Helpers;
using ContentSystem.Scenes;
using Evtero.Components;
using Evtero.Content;
using Evtero.Scene.V3;
using BRITEVEX.Viper.Extensions.Lifetime;
using XLog;

namespace BRITEVEX.Viper.Extensions.View
{
    public class ScopedUiControlResolver : IUiControlResolver
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ScopedUiControlResolver));

        private readonly IComponentContext _componentContext;

        public ScopedUiControlResolver(ICurrentLifetimeScopeProvider scopeProvider)
        {
            _componentContext = scopeProvider.CurrentScope;
        }

        public T Resolve<T>(GameComponent sceneObject, IHierarchicContentManager contentManager, ILifetimeScope scope = null)
        {
            try
            {
                // PositionalParameter(0) binds the first constructor parameter whatever its type,
                // while TypedParameter matches any parameter declared as
                // IHierarchicContentManager.
                return (scope ?? _componentContext).Resolve<T>(new PositionalParameter(0, sceneObject),
                    new TypedParameter(typeof(IHierarchicContentManager), contentManager));
            } catch (System.Exception e)
            {
                Log.Error($"Failed to resolve {typeof(T).Name}", e);
                // Logs with the type name, then rethrows with the original stack, so callers still
                // see the failure.
                throw;
            }
        }
    }
}
