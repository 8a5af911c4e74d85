/*
 * Starts, tracks and disposes application modules resolved from an Autofac lifetime scope, and
 * hosts their controllers under one root controller. Initialize builds and starts the root
 * controller, then starts each IModuleStartable registration on a background task.
 * StartFeatureDependentModules starts IFeatureModuleStartable modules whose features are all
 * enabled and keeps the rest pending. It also subscribes to feature updates, so restartable
 * modules whose features turn off are disposed and moved back to pending. The started and pending
 * collections are shared by these paths under one lock. Dispose releases the subscription, the
 * started modules and the root controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Common.Core.Utils;
using BRITEVEX.Orchestrator.Registration.Interfaces;
using SM.Segmentation.API;
using XLog;

namespace BRITEVEX.Orchestrator.Registration
{
    public sealed class ModulesOrchestrator : IDisposable, IModulesOrchestrator, IModulesOrchestratorTaggedControllers
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ModulesOrchestrator");

        /// <summary>
        /// Parent for module controllers; AddController and RemoveController forward to it.
        /// </summary>
        private RootModuleController _rootModuleController;
        private ContainerNode _viewRootCanvas;
        private IViewContext _rootViewContext;
        private IDisposable _featuresSubscription;
        private ILifetimeScope _lifetimeScope;
        /// <summary>
        /// True only after the root controller started; AddController, RemoveController and Dispose
        /// check it before touching the controller or modules.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Guards the module collections and the tag map, which the background start task and the
        /// callers' threads share.
        /// </summary>
        private readonly object _locker = new object();
        private readonly Game _game;
        private readonly GameScopeOwner _machineScope;
        /// <summary>
        /// Tag-to-controller lookup used by the tag methods, each of which locks _locker.
        /// </summary>
        private readonly Dictionary<string, IControllerBase> _controllersMap = new Dictionary<string, IControllerBase>();

        /// <summary>
        /// Maps each registration to its running instance. It is created in Initialize, so it is
        /// null before that and again after Dispose.
        /// </summary>
        private Dictionary<IComponentRegistration, IDisposable> _startedModules;
        /// <summary>
        /// Feature-dependent registrations not yet started; built on the first
        /// StartFeatureDependentModules call and refilled when modules are stopped.
        /// </summary>
        private List<IComponentRegistration> _segmentDependentNotStartedModules;

        public ModulesOrchestrator(Game game, GameScopeOwner machineScope)
        {
            _game = game;
            _machineScope = machineScope;
        }

        public void Initialize(ILifetimeScope lifetimeScope, ContainerNode viewCanvas, IViewContext viewContext)
        {
            // A second call is logged and ignored, leaving the first scope, canvas and context in
            // place.
            if (_initialized)
            {
                LogError("Module orchestrator already initialized");
                return;
            }

            // Created before the try block, so the background start below can record modules even
            // if the root controller fails.
            _startedModules = new Dictionary<IComponentRegistration, IDisposable>();

            _viewRootCanvas = viewCanvas;
            _rootViewContext = viewContext;

            _lifetimeScope = lifetimeScope;

            try
            {
                var controllerFactory = lifetimeScope.Resolve<IControllerFactory>();

                _rootModuleController = controllerFactory
                    .CreateEx<RootModuleController>()
                    .WithCanvas(viewCanvas)
                    .WithContext(viewContext)
                    .Build();

                _rootModuleController.Start();

                // Reached only if the root controller starts; after a failure the orchestrator
                // stays uninitialized and refuses to add or remove controllers.
                _initialized = true;
            }
            catch (Exception ex)
            {
                LogError("Could not start root modules controller. Exception: " + ex.Message + " \nInner: " + ex.InnerException?.Message);
            }

            // Feature-independent modules start on a thread-pool task even if the root controller
            // failed, and Initialize returns without waiting for them.
            Task.Run(() =>
            {
                try
                {
                    StartFeatureIndependentModules();
                }
                catch (Exception e)
                {
                    Log.Error("Could not start feature independent modules. Exception: " + e.Message + " \nInner: " + e.InnerException?.Message);
                }
            });
        }

        public void StartFeatureDependentModules(IFeatureProvider featureProvider)
        {
            Log.Info("Start modules that depends on segment(s)");

            lock (_locker)
            {
                // The pending list is read from the registry on the first call only; later calls
                // retry whatever is still pending.
                if (_segmentDependentNotStartedModules == null)
                {
                    _segmentDependentNotStartedModules = GetModuleStartables<IFeatureModuleStartable>().ToList();
                }

                // Loops over a copy because each successful start removes its entry from the list.
                IComponentRegistration[] moduleRegistrations = new IComponentRegistration[_segmentDependentNotStartedModules.Count];
                _segmentDependentNotStartedModules.CopyTo(moduleRegistrations);

                foreach (IComponentRegistration componentRegistration in moduleRegistrations)
                {
                    try
                    {
                        // Each attempt resolves the component again; a module whose features are
                        // off is resolved but neither started nor removed from pending.
                        var instance = (IFeatureModuleStartable)_lifetimeScope.ResolveComponent(componentRegistration, Enumerable.Empty<Parameter>());

                        if (AllSegmentsOn(instance.Features, instance.FeaturesString, featureProvider))
                        {
                            instance.Start();

                            _startedModules[componentRegistration] = instance;

                            _segmentDependentNotStartedModules.Remove(componentRegistration);
                        }
                    }
                    catch (Exception e)
                    {
                        // A module that throws is logged and stays pending, so the next call tries
                        // it again.
                        Log.Error("Could not start module. Exception: " + e.Message + " \nInner: " + e.InnerException?.Message);
                    }
                }
            }

            // Runs after the lock is released and replaces any earlier feature subscription with
            // one tied to this provider.
            SubscribeFeaturesUpdates(featureProvider);
        }

        private void StopFeatureDependentModules(IFeatureProvider featureProvider)
        {
            Log.Info("Stop modules that depends on segment(s)");

            // A null pending list means StartFeatureDependentModules never ran, so no feature
            // module was started and there is nothing to stop.
            if (_segmentDependentNotStartedModules == null)
            {
                Log.Warn("Nothing to stop");

                return;
            }

            lock (_locker)
            {
                // Collects restartable modules into a separate dictionary, so the loop below can
                // remove entries from _startedModules.
                var restartableModules = new Dictionary<IComponentRegistration, IFeatureModuleStartable>();

                // Only started feature modules that report IsRestartable are candidates;
                // feature-independent modules are never stopped here.
                _startedModules
                    .Where(startedModule => startedModule.Value is IFeatureModuleStartable)
                    .Where(startedModule => ((IFeatureModuleStartable)startedModule.Value).IsRestartable)
                    .Each(startedModule => restartableModules[startedModule.Key] = (IFeatureModuleStartable)startedModule.Value);

                foreach (var startedModule in restartableModules)
                {
                    var componentRegistration = startedModule.Key;

                    var instance = startedModule.Value;

                    try
                    {
                        // A module whose features are no longer all enabled is disposed and moved
                        // back to pending; it starts again only on a later
                        // StartFeatureDependentModules call, because feature updates trigger only
                        // this stop pass.
                        if (!AllSegmentsOn(instance.Features, instance.FeaturesString, featureProvider))
                        {
                            instance.Dispose();

                            _startedModules.Remove(componentRegistration);

                            _segmentDependentNotStartedModules.Add(componentRegistration);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error("Could not stop module. Exception: " + e.Message + " \nInner: " + e.InnerException?.Message);
                    }
                }

                restartableModules.Clear();
            }
        }

        private void StartFeatureIndependentModules()
        {
            Log.Info("Start modules that not depends on segment(s)");

            // Registrations are read outside the lock; inside it each module that throws is logged
            // and skipped, with no retry.
            IEnumerable<IComponentRegistration> moduleRegistrations = GetModuleStartables<IModuleStartable>();

            lock (_locker)
            {
                foreach (IComponentRegistration componentRegistration in moduleRegistrations)
                {
                    try
                    {
                        var instance = (IModuleStartable)_lifetimeScope.ResolveComponent(componentRegistration, Enumerable.Empty<Parameter>());

                        instance.Start();

                        // An indexer assignment, so a registration that was already recorded is
                        // overwritten, not duplicated.
                        _startedModules[componentRegistration] = instance;
                    }
                    catch (Exception e)
                    {
                        Log.Error("Could not start module. Exception: " + e.Message);
                    }
                }
            }
        }

        private IEnumerable<IComponentRegistration> GetModuleStartables<T>()
        {
            // Returns an empty sequence while no scope is set, which is the case before
            // Initialize.
            return _lifetimeScope?.ComponentRegistry.RegistrationsFor(new TypedService(typeof(T))) ?? Enumerable.Empty<IComponentRegistration>();
        }

        /// <summary>
        /// Please don't use this functionality at all.
        /// </summary>
        [Obsolete("Please don't use this functionality at all.")]
        public IControllerBase GetByTag(string tag)
        {
            lock (_locker)
            {
                // An unknown tag yields null after an error is logged.
                if (_controllersMap.ContainsKey(tag))
                {
                    return _controllersMap[tag];
                }

                Log.Error("Requested not binded controller by tag " + tag);
                return null;
            }
        }

        /// <summary>
        /// Please don't use this functionality at all
        /// </summary>
        [Obsolete("Please don't use this functionality at all.")]
        public void BindControllerToTag(ControllerBase controller, string tag)
        {
            lock (_locker)
            {
                // Binding an existing tag overwrites its controller instead of throwing.
                if (_controllersMap.ContainsKey(tag))
                {
                    _controllersMap[tag] = controller;
                }
                else
                {
                    _controllersMap.Add(tag, controller);
                }
            }
        }

        /// <summary>
        /// Marked async but contains no await, so it runs synchronously and catches and logs any
        /// root controller exception itself.
        /// </summary>
        public async void AddController(IControllerBase controller)
        {
            // A controller passed before initialization has succeeded is dropped after logging.
            if (!_initialized)
            {
                LogError("Module is not initialized. Can't add controller");
                return;
            }

            try
            {
                Log.Info("Adding " + controller.GetType().Name);
                _rootModuleController.AddController(controller);
            }
            catch (Exception e)
            {
                LogError("Could not add controller into modules base controller. Exception: " + e.Message);
            }
        }

        public void UnbindFromTag(string tag)
        {
            lock (_locker)
            {
                // Unknown tags are ignored.
                if (_controllersMap.ContainsKey(tag))
                {
                    _controllersMap.Remove(tag);
                }
            }
        }

        public async void RemoveController(IControllerBase controller)
        {
            // Before initialization the controller is not removed; the call only logs.
            if (!_initialized)
            {
                LogError("Module is not initialized. Can't remove controller");
                return;
            }

            try
            {
                Log.Info("Removing " + controller.GetType().Name);
                _rootModuleController.RemoveController(controller);
            }
            catch (Exception e)
            {
                LogError("Could not remove controller from modules base controller. Exception: " + e.Message);
            }
        }

        private void SubscribeFeaturesUpdates(IFeatureProvider featureProvider)
        {
            UnsubscribeFeaturesUpdates();

            // The handler captures this provider, and each feature update runs only the stop pass.
            Action handler = () => StopFeatureDependentModules(featureProvider);

            featureProvider.FeatureUpdated += handler;
            // Wraps removal of this same handler instance, so UnsubscribeFeaturesUpdates detaches
            // exactly what was added.
            _featuresSubscription = new Core.Utils.Disposable(() => featureProvider.FeatureUpdated -= handler);
        }

        private void UnsubscribeFeaturesUpdates()
        {
            // Called before each new subscription and from Dispose.
            _featuresSubscription.DisposeIfNotNull();
        }

        public void Dispose()
        {
            Log.Info("Disposing modules orchestrator");

            // Unsubscribing comes before the initialized check, so the feature subscription is
            // released even if Initialize failed.
            UnsubscribeFeaturesUpdates();

            if (!_initialized)
            {
                return;
            }

            lock (_locker)
            {
                // Pending modules are only cleared, as they were never started; every started
                // module of either kind is disposed.
                _segmentDependentNotStartedModules?.Clear();

                _startedModules.Values.DisposeAll();
            }

            _segmentDependentNotStartedModules = null;
            _startedModules = null;

            if (_rootModuleController != null)
            {
                _rootModuleController.Dispose();
                _rootModuleController = null;
            }

            // Resetting the flag lets a later Initialize call run again.
            _initialized = false;
        }

        public ContainerNode RootCanvas => _viewRootCanvas;

        public IViewContext RootViewContext => _rootViewContext;

        public IComponentContext ComponentContext => _lifetimeScope;

        /// <summary>
        /// The game scope of the owner passed to the constructor.
        /// </summary>
        public IComponentContext MachinesComponentContext => _machineScope.GameScope;

        #region Private Members

        /// <summary>
        /// Returns true only if every listed segment id and feature id is enabled. A null list
        /// gives false, while two empty lists give true, so a module that lists no features starts
        /// at once.
        /// </summary>
        private static bool AllSegmentsOn(IEnumerable<GameFeature> instanceFeatures, IEnumerable<GameFeatureString> instanceStringFeatures, IFeatureProvider featuresProvider)
        {
            if (instanceFeatures == null || instanceStringFeatures == null)
            {
                return false;
            }

            foreach (var instanceFeature in instanceFeatures)
            {
                if (!featuresProvider.IsSegmentIdEnabled(instanceFeature))
                {
                    return false;
                }
            }

            foreach (var instanceStringFeature in instanceStringFeatures)
            {
                if (!featuresProvider.IsFeatureIdEnabled(instanceStringFeature))
                {
                    return false;
                }
            }

            return true;
        }

        private static void LogError(string message)
        {
            Log.Error(message);
        }

        #endregion
    }
}
