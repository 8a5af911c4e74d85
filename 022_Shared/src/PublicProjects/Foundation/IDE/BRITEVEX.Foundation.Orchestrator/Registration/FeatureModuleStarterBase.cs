/*
 * Base for segment-gated feature modules: the orchestrator starts it, a subclass builds the
 * feature's root controller, and the base adds that controller to the orchestrator and later
 * removes it. The root controller field is the only state. It guards Start against building twice
 * and is cleared by Dispose.
 */
using System;
using System.Collections.Generic;
using SM.Segmentation.API;
using ApiCommunication;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using Evtero.Threading;
using Autofac;
using XLog;

namespace BRITEVEX.Orchestrator.Registration
{
    /// <summary>
    /// This class is the base class for any games feature that we enable or disable according to it's segmentation
    /// </summary>
    public abstract class FeatureModuleStarterBase : IFeatureModuleStartable
    {
        #region Private Fields

        private static readonly Logger Log = LogManager.Default.GetLogger("FeatureModuleStarterBase");

        private readonly IThreadEnvironment _threadEnvironment;
        private readonly IModulesOrchestrator _modulesOrchestrator;
        /// <summary>
        /// Start sets this before the marshalled add runs, so a second Start cannot build another
        /// controller even while the add is still pending.
        /// </summary>
        private ControllerBase _featureRootController;
        #endregion

        #region Protected

        protected abstract String FeatureName { get; }
        protected abstract ControllerBase BuildRootController(IControllerFactory controllerFactory, IViewContext viewContext);
        #endregion

        #region Constructors

        protected FeatureModuleStarterBase(IModulesOrchestrator modulesOrchestrator, IThreadEnvironment threadEnvironment)
        {
            _modulesOrchestrator = modulesOrchestrator;
            _threadEnvironment = threadEnvironment;
        }
        #endregion

        #region IFeatureModuleStartable implementation

        /// <summary>
        /// Every subclass reports itself as not restartable.
        /// </summary>
        public bool IsRestartable => false;

        /// <summary>
        /// Empty by default; subclasses override this to list their features.
        /// </summary>
        public virtual IEnumerable<GameFeature> Features => Core.Utils.Array<GameFeature>.Empty;

        public virtual IEnumerable<GameFeatureString> FeaturesString => Core.Utils.Array<GameFeatureString>.Empty;

        public void Start()
        {

            Log.Info($"Start {FeatureName} module", null);

            if(_featureRootController == null)
            {
                // The factory is resolved from the orchestrator's component context on whichever
                // thread calls Start.
                var controllerFactory = _modulesOrchestrator.ComponentContext.Resolve<IControllerFactory>();

                _featureRootController = BuildRootController(controllerFactory, _modulesOrchestrator.RootViewContext);
                // The add goes through MarshalAsync instead of a direct call, so the controller is
                // built here but joins the orchestrator only when the marshalled action runs.
                _threadEnvironment.MarshalAsync(() =>
                {
                    _modulesOrchestrator.AddController(_featureRootController);
                });
            }
        }

        public void Dispose()
        {
            Log.Info($"Dispose {FeatureName} module", null);
            if (_featureRootController != null)
            {
                // Removal is a direct call, and clearing the field afterwards lets a later Start
                // build a fresh controller.
                _modulesOrchestrator?.RemoveController(_featureRootController);
                _featureRootController = null;
            }
        }
        #endregion
    }
}
