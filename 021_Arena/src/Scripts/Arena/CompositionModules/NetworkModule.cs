/*
 * Registers the HTTP API stack: request managers, conveyors that pass each request through a list
 * of steps, and a decorator around each conveyor. There are three variants. The default one is
 * tied to the Authenticated scope. Unwired uses a request manager without the header-parameter
 * wrapper. RawApi uses the default manager and is not bound to that scope. Relogin execution is
 * wrapped in a synchronization decorator.
 */
using ApiCommunication.API;
using ApiCommunication.API.Infra;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Logger;
using Autofac;
using Autofac.Core;
using SYDENOR.Common.Network;
using BRITEVEX.Arena.Login;
using BRITEVEX.Arena.Login.Maintenance;
using BRITEVEX.Arena.Maintenance;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Relogin.API;
using BRITEVEX.Relogin.Bootstrap;
using BRITEVEX.Shared.ApiCommunication;

namespace BRITEVEX.Arena.CompositionModules
{
    public class NetworkModule : IModuleBootstrapper
    {
        /// <summary>
        /// These keys are shared by the named request manager, conveyor and decorator registrations
        /// below; resolving with one of them selects that variant.
        /// </summary>
        public const string Unwired = "Unwired";
        public const string RawApi = "RawApi";

        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<RenvatraApiLogger>().As<IApiLogger>();

            builder.RegisterType<UriResolver>().AsSelf().AsImplementedInterfaces().SingleInstance();

            // The executor is registered only under a name, so the decorator keyed on that same
            // name is what IReloginExecutor resolves to.
            builder.RegisterType<ReloginExecutor>()
                .Named<IReloginExecutor>("ReloginExecutor")
                .InstancePerMatchingLifetimeScope(Lifetime.Authenticated);

            builder.RegisterDecorator<IReloginExecutor>(executor => new ReloginExecutorSynchronizationDecorator(executor),
                    "ReloginExecutor")
                .InstancePerMatchingLifetimeScope(Lifetime.Authenticated);

            builder.RegisterModule(new ReloginBootstrapper());

            builder.RegisterType<MessagingReloginExecutor>().As<Messaging.IMessagingReloginExecutor>()
                .InstancePerMatchingLifetimeScope(Lifetime.Authenticated);

            // The steps registered with AsSelf can be resolved directly, as the Unwired and RawApi
            // conveyors do. The session-related steps below have no self registration and live per
            // Authenticated scope.
            builder.RegisterType<MaintenanceErrorConveyorStep>().AsSelf().As<IRequestConveyorStep>().SingleInstance();

            builder.RegisterType<BlockedRequestConveyorStep>().AsSelf().As<IRequestConveyorStep>().SingleInstance();
            builder.RegisterType<LostSessionHandlingRequestConveyorStep>().As<IRequestConveyorStep>()
                .InstancePerMatchingLifetimeScope(Lifetime.Authenticated);
            builder.RegisterType<ReloginAfterLongIdleRequestConveyorStep>().As<IRequestConveyorStep>()
                .InstancePerMatchingLifetimeScope(Lifetime.Authenticated);
            builder.RegisterType<RepeatRequestConveyorStep>().AsSelf().As<IRequestConveyorStep>().SingleInstance();

            builder.RegisterType<CacheControlHttpClientConfigurator>().As<IHttpClientConfigurator>();

            builder.RegisterType<HeaderParametersConfigurator>();
            builder.RegisterType<CdnHeaderParametersGuard>().As<IHeaderParametersGuard>();
            // The Unwired manager takes the plain configurator. The default manager below instead
            // wraps it in a HeaderParametersHttpClientConfigurator, which combines it with the
            // header configurator and the guard.
            builder.RegisterType<ApiRequestManager>()
                .WithParameter((pi, c) => pi.ParameterType == typeof(IHttpClientConfigurator), (pi, c) => c.Resolve<IHttpClientConfigurator>())
                .InstancePerLifetimeScope().Named<IApiRequestManager>(Unwired);

            builder.RegisterType<ApiRequestManager>()
                .WithParameter((pi, c) => pi.ParameterType == typeof(IHttpClientConfigurator),
                    (pi, c) => new HeaderParametersHttpClientConfigurator(c.Resolve<IHttpClientConfigurator>(), c.Resolve<HeaderParametersConfigurator>(), c.Resolve<IHeaderParametersGuard>()))
                .As<IApiRequestManager>()
                .InstancePerLifetimeScope();

            RegisterRequestConveyors(builder);
        }

        /// <summary>
        /// An override that does not call the base method also loses the decorator registrations,
        /// because they are made only from here.
        /// </summary>
        protected virtual void RegisterRequestConveyors(ContainerBuilder builder)
        {
            // Unlike the named conveyors, this default conveyor's Steps are not assigned here. It
            // receives its property dependencies by autowiring.
            builder.RegisterType<RequestConveyor>().InstancePerMatchingLifetimeScope(Lifetime.Authenticated).PropertiesAutowired();

            // On activation the Unwired conveyor gets only the maintenance-error and repeat steps,
            // in that order.
            builder.RegisterType<RequestConveyor>().WithParameter(ResolvedParameter.ForNamed<IApiRequestManager>(Unwired))
                .OnActivating(args => args.Instance.Steps = new IRequestConveyorStep[]
                {
                    args.Context.Resolve<MaintenanceErrorConveyorStep>(),
                    args.Context.Resolve<RepeatRequestConveyorStep>()
                }).Named(Unwired, typeof(RequestConveyor));

            // This differs from Unwired only in passing no named manager, so it receives the
            // default header-equipped IApiRequestManager.
            builder.RegisterType<RequestConveyor>().OnActivating(args => args.Instance.Steps = new IRequestConveyorStep[]
                {
                    args.Context.Resolve<MaintenanceErrorConveyorStep>(),
                    args.Context.Resolve<RepeatRequestConveyorStep>()
                }).Named(RawApi, typeof(RequestConveyor));

            RegisterRequestConveyorDecorators(builder);
        }

        private void RegisterRequestConveyorDecorators(ContainerBuilder builder)
        {
            // Each decorator wraps the conveyor registered under the same key, so resolving
            // IRequestConveyor, either plainly or by name, yields the decorated conveyor.
            builder.RegisterType<RequestConveyorDecorator>().WithParameter((pi, c) => pi.ParameterType == typeof(IRequestConveyor), (pi, c) => c.Resolve<RequestConveyor>()).As<IRequestConveyor>().InstancePerMatchingLifetimeScope(Lifetime.Authenticated);

            builder.RegisterType<RequestConveyorDecorator>().WithParameter((pi, c) => pi.ParameterType == typeof(IRequestConveyor), (pi, c) => c.ResolveNamed<RequestConveyor>(Unwired)).Named<IRequestConveyor>(Unwired);

            builder.RegisterType<RequestConveyorDecorator>().WithParameter((pi, c) => pi.ParameterType == typeof(IRequestConveyor), (pi, c) => c.ResolveNamed<RequestConveyor>(RawApi)).Named<IRequestConveyor>(RawApi);
        }
    }
}
