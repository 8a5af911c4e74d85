/*
 * Creates controllers by resolving them from an Autofac lifetime scope and logs the type and scope
 * tag each time. The CreateEx overloads use a scope given by the caller, or fall back to the one
 * injected at construction, and wrap the result in a ControllerBuilder. CreateSmallController
 * always uses the injected scope and returns the bare controller.
 */
using Autofac;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Shared
{
    public class ControllerFactory : IControllerFactory
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ControllerFactory", null);
        private readonly ILifetimeScope _scope;

        public ControllerFactory(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public ControllerBuilder<T> CreateEx<T>(ILifetimeScope scope = null) where T : ControllerBase
        {
            scope = scope ?? _scope;
            Log.Debug(LogCategory.Core | LogCategory.Create, string.Format("Creating '{0}' in '{1}' scope", typeof (T).Name, scope.Tag));
            var controller = scope.Resolve<T>();
            return new ControllerBuilder<T>(controller);
        }

        public ControllerBuilder<T> CreateEx<T, TParam>(TParam parameter, ILifetimeScope scope = null) where T : ControllerBase
        {
            scope = scope ?? _scope;
            Log.Debug(LogCategory.Core | LogCategory.Create, string.Format("Creating '{0}' in '{1}' scope", typeof (T).Name, scope.Tag));
            // The TypedParameter supplies the value to the constructor parameter of type TParam,
            // and Autofac fills the remaining parameters itself.
            var controller = scope.Resolve<T>(new TypedParameter(typeof (TParam), parameter));
            return new ControllerBuilder<T>(controller);
        }

        public T CreateSmallController<T>() where T : ControllerBase
        {
            Log.Debug(LogCategory.Core | LogCategory.Create, string.Format("Creating '{0}' in '{1}' scope", typeof (T).Name, _scope.Tag));
            return _scope.Resolve<T>();
        }
    }
}
