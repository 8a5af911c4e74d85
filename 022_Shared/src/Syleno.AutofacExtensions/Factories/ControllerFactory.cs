/*
 * Creates controllers from an Autofac lifetime scope and wraps each in a ControllerBuilder,
 * optionally passing one constructor parameter; resolution failures are logged with the scope tag
 * and rethrown.
 */
using System;
using Autofac;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using BRITEVEX.AutofacExtensions.Factories;
using XLog;

namespace BRITEVEX.AutofacExtensions.Factories
{
    public class ControllerFactory : IControllerFactory
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ControllerFactory));

        private readonly ILifetimeScope _scope;

        public ControllerFactory(ILifetimeScope scope)
        {
            Log.Info($"Resolved in scope {scope.Tag}");
            _scope = scope;
        }

        /// <summary>
        /// Converts to the shared ControllerFactory over the same scope; a null factory maps to
        /// null.
        /// </summary>
        public static implicit operator BRITEVEX.Shared.ControllerFactory(ControllerFactory factory)
        {
            return factory == null ? null : new BRITEVEX.Shared.ControllerFactory(factory._scope);
        }

        public ControllerBuilder<T> CreateEx<T>(ILifetimeScope scope = null)
            where T : ControllerBase
        {
            // A null scope falls back to the one given to the constructor.
            scope = scope ?? _scope;
            Log.Debug(LogCategory.Core | LogCategory.Create, $"Creating '{typeof(T).Name}' in '{scope.Tag}' scope");
            T controller;
            try
            {
                controller = scope.Resolve<T>();
            }
            catch (Exception e)
            {
                Log.Error(LogCategory.Core, $"Exception during resolving {typeof(T).Name} in scope {scope.Tag}", e);
                throw;
            }
            return new ControllerBuilder<T>(controller);
        }

        public ControllerBuilder<T> CreateEx<T>(object parameter, ILifetimeScope scope = null)
            where T : ControllerBase
        {
            // Matches by the runtime type of parameter, so a null parameter fails at GetType, and
            // a string passed here fills a string constructor parameter.
            return CreateEx<T>(parameter.GetType(), parameter, scope);
        }

        public ControllerBuilder<T> CreateEx<T, TParam>(TParam parameter, ILifetimeScope scope = null)
            where T : ControllerBase
        {
            // Matches by the compile-time TParam instead: a string passed with TParam object fills
            // an object parameter, not a string one.
            return CreateEx<T>(typeof(TParam), parameter, scope);
        }

        private ControllerBuilder<T> CreateEx<T>(Type paramType, object parameter, ILifetimeScope scope = null)
            where T : ControllerBase
        {
            scope = scope ?? _scope;
            Log.Debug(LogCategory.Core | LogCategory.Create,
                $"Creating '{typeof(T).Name}' in '{scope.Tag}' scope");
            T controller;
            try
            {
                // TypedParameter supplies the value to the constructor parameter whose type equals
                // paramType; other parameters come from the scope.
                controller = scope.Resolve<T>(new TypedParameter(paramType, parameter));
            }
            catch (Exception e)
            {
                Log.Error(LogCategory.Core, $"Exception during resolving {typeof(T).Name} in scope {scope.Tag}" , e);
                throw;
            }
            return new ControllerBuilder<T>(controller);
        }
    }
}
