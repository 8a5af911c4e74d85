/*
 * Base for a feature module that the orchestrator can start, dispose and start again. The
 * constructor resolves the bootstrapper and opens a child lifetime scope tagged with the feature
 * name, with the module's components registered into it. Start builds the feature's root
 * controller from that scope once and hands it to the orchestrator through the thread environment.
 * It also subscribes the event-bus request commands whose metadata names this feature. Dispose
 * removes the controller from the orchestrator and ends the scope.
 */
using System.Collections.Generic;
using System.Linq;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using BRITEVEX.Orchestrator.Registration.Interfaces;
using SM.Segmentation.API;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.EventBusExtensions.RequestCommands;
using XLog;
using System;
using Autofac;
using Autofac.Core;
using Evtero.Threading;

namespace BRITEVEX.Orchestrator.Registration
{
    public abstract class RestartableFeatureModuleStarterBase<TBootstrapper, TRootController> :
        IFeatureModuleStartable
        where TBootstrapper : IRestartableModuleBootstrapper
        where TRootController : ControllerBase
    {
        private readonly Logger _log;
        private readonly IThreadEnvironment _threadEnvironment;

        private readonly IModulesOrchestrator _modulesOrchestrator;
        private readonly ILifetimeScope _scope;

        /// <summary>
        /// Null until Start and again after Dispose; it decides whether Start builds a controller.
        /// </summary>
        private TRootController _featureRootController;


        public abstract IEnumerable<GameFeatureString> FeaturesString { get; }

        protected abstract string FeatureName { get; }

        protected RestartableFeatureModuleStarterBase(IModulesOrchestrator modulesOrchestrator,
            IThreadEnvironment threadEnvironment, ILifetimeScope parentScope)
        {
            _modulesOrchestrator = modulesOrchestrator;
            _threadEnvironment = threadEnvironment;

            _scope = StartScopeForModule(parentScope);

            _log = LogManager.Default.GetLogger(GetType().Name);
        }

        private ILifetimeScope StartScopeForModule(ILifetimeScope parentScope)
        {
            TBootstrapper moduleBootstrapper = parentScope.Resolve<TBootstrapper>();

            // The scope is tagged with FeatureName, and the bootstrapper registers the module's
            // components into that scope's builder.
            var scope = parentScope.BeginLifetimeScope(FeatureName,
                builder => moduleBootstrapper.Register(FeatureName, builder));

            var cb = new ContainerBuilder();
            // Registers the child scope as ILifetimeScope and IComponentContext inside itself, so
            // its components receive this scope rather than the parent.
            cb.RegisterInstance(scope).As<ILifetimeScope>().As<IComponentContext>();
            cb.Update(scope.ComponentRegistry);

            return scope;
        }

        /// <summary>
        /// Always true, so the orchestrator disposes this module when its features are no longer
        /// enabled.
        /// </summary>
        public bool IsRestartable => true;

        /// <summary>
        /// Empty by default, so only FeaturesString decides whether the orchestrator starts the
        /// module.
        /// </summary>
        public virtual IEnumerable<GameFeature> Features => Core.Utils.Array<GameFeature>.Empty;

        public void Start()
        {
            _log.Info($"Start {FeatureName} module");

            // Start does nothing while a controller exists.
            if (_featureRootController == null)
            {
                var controllerFactory = _scope.Resolve<IControllerFactory>();

                _featureRootController = controllerFactory
                    .CreateEx<TRootController>(_scope)
                    .Build();

                // The controller is built on the calling thread, but adding it to the orchestrator
                // is marshalled through the thread environment.
                _threadEnvironment.MarshalAsync(() =>
                {
                    _modulesOrchestrator.AddController(_featureRootController);
                });

                InitializeEventBusRequestCommands();
            }
        }

        public void Dispose()
        {
            _log.Info($"Dispose {FeatureName} module");

            if (_featureRootController != null)
            {
                // Removal calls the orchestrator directly, not through the thread environment used
                // when adding.
                _modulesOrchestrator?.RemoveController(_featureRootController);
                _featureRootController = null;
            }

            // Autofac disposes the instances this scope created when the scope ends.
            _scope.Dispose();
        }

        private void InitializeEventBusRequestCommands()
        {
            // Subscribes only registrations whose metadata has a scopeName entry matching
            // FeatureName; others are skipped.
            foreach (var componentRegistration in _scope.ComponentRegistry.RegistrationsFor(new TypedService(typeof(IEventBusRequestCommandSubscriber)))
                .Where(r => r.Target.Metadata != null && r.Target.Metadata.ContainsKey("scopeName") && r.Target.Metadata["scopeName"] == FeatureName))
            {
                var subscriber = (IEventBusRequestCommandSubscriber)_scope.ResolveComponent(componentRegistration, Enumerable.Empty<Parameter>());

                subscriber.Subscribe();
            }
        }
    }
}
