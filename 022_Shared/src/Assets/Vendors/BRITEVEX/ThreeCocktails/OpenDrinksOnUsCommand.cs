/*
 * Opens the three-cocktail drinks-on-us minigame as a child controller, either once as a fresh
 * session or once for each pending bonus when restoring. A fresh open is gated by a segment
 * feature check; a restore skips that check. During a restore the bonus list is refreshed after
 * every run, so the service's current state decides what comes next. A set of handled ids keeps
 * any bonus from being replayed twice. All runs go through RunDrinksOnUs, which awaits the created
 * controller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Commands;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using SM.Segmentation.API;
using BRITEVEX.Shared.DrinksOnUs.Views.ThreeCocktails;
using BRITEVEX.UserBonuses.API;

namespace BRITEVEX.Shared.DrinksOnUs
{
    using ControllerFactory = BRITEVEX.AutofacExtensions.Factories.ControllerFactory;
    public class OpenDrinksOnUsCommand
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IUserBonusService _bonusService;

        public OpenDrinksOnUsCommand(IFeatureProvider featureProvider, ControllerFactory controllerFactory, 
            IOverlayFactory overlayFactory, IUserBonusService bonusService)
        {
            _featureProvider = featureProvider;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _bonusService = bonusService;
        }

        /// <summary>
        /// Opens the drinks on us controller if the feature is enabled and restores active user bonuses
        /// </summary>
        /// <param name="isRestore">True if OpenDrinksOnUs popup was opened in RestoreBonusSession, false otherwise</param>
        public async Task Execute(IControllerBase controller, IViewContext viewContext = null, bool isRestore = false)
        {
            // The feature check only blocks fresh opens: with the feature disabled and isRestore
            // true, execution still continues into the restore branch.
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.DrinkOnUs3Cocktails) && !isRestore)
                return;
            if (isRestore)
            {
                // Holds the ids already replayed, so a bonus still returned after a refresh is not
                // run a second time.
                var handledBonuses = new HashSet<string>();
                await _bonusService.Refresh();
                var drinksOnUsBonuses = _bonusService.GetBonuses(DrinkOnUsConstants.SupportedBonuses).ToList();
                // The loop ends when the service reports no supported bonuses, or, through the
                // break below, when every remaining bonus has already been handled. For example,
                // if bonuses A and B are pending and A persists after its run, the next pass picks
                // B, and the pass after that finds nothing new and stops.
                while (drinksOnUsBonuses.Count > 0)
                {
                    var bonusToReplay = drinksOnUsBonuses.FirstOrDefault(bonus => !handledBonuses.Contains(bonus.BonusId));
                    if (bonusToReplay == null)
                        break;

                    await RunDrinksOnUs(controller, new DrinksOnUsController.Parameters(bonusToReplay), viewContext);
                    handledBonuses.Add(bonusToReplay.BonusId);
                    // Refreshing after each run lets bonuses consumed or added by that run change
                    // what the next pass sees.
                    await _bonusService.Refresh();
                    drinksOnUsBonuses = _bonusService.GetBonuses(DrinkOnUsConstants.SupportedBonuses).ToList();
                }
            }
            else
            {
                await RunDrinksOnUs(controller, new DrinksOnUsController.Parameters(), viewContext);
                // The refresh after a fresh session keeps the bonus service current with whatever
                // the minigame changed.
                await _bonusService.Refresh();
            }
        }

        private Task RunDrinksOnUs(IControllerBase controller, DrinksOnUsController.Parameters parameters, IViewContext viewContext)
        {
            // A null viewContext falls back to the parent controller's own context.
            return controller.CreateAndAddController<DrinksOnUsController, Unit>(
                _controllerFactory,
                _overlayFactory,
                cf => cf.CreateEx<DrinksOnUsController, DrinksOnUsController.Parameters>(parameters),
                viewContext: viewContext ?? controller.ViewContext);
        }
    }
}
