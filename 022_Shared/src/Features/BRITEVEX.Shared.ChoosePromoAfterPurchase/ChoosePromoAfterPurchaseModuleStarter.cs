/*
 * Registers the choose-promo-after-purchase feature with the module orchestrator through the
 * shared feature starter base. It declares the single feature it covers and a display name, and
 * builds its root controller through the Autofac controller factory, bound to the view context it
 * is given. The base class decides when BuildRootController is called.
 */
using System.Collections.Generic;
using Evtero.Threading;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;
using SM.Segmentation.API;

namespace BRITEVEX.Shared.ChoosePromoAfterPurchase
{
    using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;

    public class ChoosePromoAfterPurchaseModuleStarter : FeatureModuleStarterBase
    {
        public ChoosePromoAfterPurchaseModuleStarter(IModulesOrchestrator modulesOrchestrator, IThreadEnvironment threadEnvironment) : base(modulesOrchestrator, threadEnvironment)
        {
        }

        public override IEnumerable<GameFeature> Features => _features;
        protected override string FeatureName => "Chose You Promo After Purchase";
        /// <summary>
        /// One-element array returned by Features, so this module answers only for
        /// ChoosePromoAfterPurchase.
        /// </summary>
        private readonly IEnumerable<GameFeature> _features = new[] {GameFeature.ChoosePromoAfterPurchase};

        /// <summary>
        /// Gives the root controller the view context passed in by the base class.
        /// </summary>
        protected override ControllerBase BuildRootController(IControllerFactory controllerFactory,
            IViewContext viewContext)
        {
            return controllerFactory
                .CreateEx<ChoosePromoAfterPurchaseRootController>()
                .WithContext(viewContext)
                .Build();
        }
    }
}
